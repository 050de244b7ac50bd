/*
 * Handles a scaling-value-citation element. It builds the node, warns when property 219 is
 * missing, and appends and pushes the node, without any folio prefix or suffix.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal class ScalingValueCitationTag : Tag {
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
			InlineLevelNode w = new FOScalingValueCitation(rc);
			w.setProperties_ZOrder_Parent(attrs, context, true);
			if (!w.getHasProperty(219)) {
				Logger.getLogger().warning("a scaling-value-citation does not have a ref-id attribute");
			}
			string refid = w.get(219).getSpecifiedWithUnits();

			appendInlineToCurrentTextDestination(context, w);
			context.push(w);
		}
	}
}
