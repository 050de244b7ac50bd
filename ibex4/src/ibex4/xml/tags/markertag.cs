/*
 * Handles the start of a marker element. It flags the document as using markers and builds a
 * marker from the element's attributes and byte offset. It then records the current page
 * sequence's object number, attaches the marker to the object on top of the context stack, and
 * skips the element's content.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
namespace ibex4.xml.tags
{
	internal class MarkerTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
            rc.setMarkersAreUsedInThisDocument(true);
            FOMarker fom = new FOMarker(rc);
			fom.setByteOffset(context.current_itr.getOffsetOfCurrentElement());
            fom.setProperties_ZOrder_Parent(attrs, context, false);
            
            FOPageSequence fops = rc.getCurrentPageSequence();
			if (fops != null)
			{
                fom.setContainingPageSequenceObjectNumber(fops.getObjectNumber());
            }

            ObjectWithAttributes curr = context.peek();
            // With an empty context stack, the marker is created but not attached anywhere.
            if (curr != null)
            {
                curr.addMarker(fom);
            }

			// The element's children are not parsed here; only their byte offset is kept on the
			// marker.
			context.current_itr.skipRestOfCurrentElement();
        }
	}
}

/* 
:marker STARTS HERE
<fo:marker marker-class-name="title">
<xsl:value-of select="title"/>
</fo:marker>
:marker ENDS HERE
*/
