using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.reading.ps;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.xml.tags
{
	/// <summary>
	/// Handles fo:retrieve-marker in static content. The marker is chosen by class name, position
	/// and boundary from the markers placed so far, and its content is replayed from the
	/// intermediate file into the current flow.
	/// </summary>
	internal class RetrieveMarkerTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			string class_name = null;
			// XSL defaults: first-starting-within-page and page-sequence.
			string position = "first-starting-within-page";
			string boundary = "page-sequence";
			if (!GenericMap.empty(attrs))
			{
				class_name = attrs.getString(Ids.names[Ids.RETRIEVE_CLASS_NAME]);
				if (!StringHelper.empty(attrs.getString(Ids.names[Ids.RETRIEVE_POSITION])))
				{
					position = attrs.getString(Ids.names[Ids.RETRIEVE_POSITION]);
				}
				if (!StringHelper.empty(attrs.getString(Ids.names[Ids.RETRIEVE_BOUNDARY])))
				{
					boundary = attrs.getString(Ids.names[Ids.RETRIEVE_BOUNDARY]);
				}
			}
			if (StringHelper.empty(class_name))
			{
				Logger.getLogger().info("retrieve-marker has no retrieve-class-name attribute");
				return;
			}
			long page_sequence_object_number = 0;
			FOPageSequence fops = rc.getCurrentPageSequence();
			if (fops != null)
			{
				page_sequence_object_number = fops.getObjectNumber();
			}
			FOMarker marker = rc.getMarker(class_name, position, rc.getPageNumberPhysical(), boundary, page_sequence_object_number);
			if (marker == null)
			{
				return;
			}
			// A marker with a byte offset of zero or less is found but not replayed.
			long byte_offset = marker.getByteOffset();
			if (byte_offset > 0)
			{
				IntermediateFormat iform = rc.getIntermediateFormat();
				MarkerIterator iterator = new MarkerIterator(iform, byte_offset, iform.getTempFileFullPath());
				FlowReader fr = context.flow_reader;
				if (fr != null)
				{
					fr.advance(rc, context, iterator, true);
				}
			}
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
		}
	}
}
