/*
 * When its element starts, creates the layout master set, pushes it on the event context,
 * registers it with the rendering context and parents it to the document.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.parser;

namespace ibex4.reading.masterset
{
	class LayoutMasterSetEventHandler:XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOLayoutMasterSet lms = new FOLayoutMasterSet(rc);
			evnt.context.push(lms);
			rc.setLayoutMasterSet(lms);
			lms.setParent(rc.getDocument());
		}

	}
}
