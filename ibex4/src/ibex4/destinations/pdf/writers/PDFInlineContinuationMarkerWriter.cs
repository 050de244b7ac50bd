/*
 * Writes the borders and background of an inline continuation marker. It first collects ids and
 * index keys, then removes start-side borders unless they are retained. Next it sizes the marker
 * up to its matching end marker or to the line end, and drops the end-side border when no end
 * marker is on this line. Finally it writes the borders inside a border transform pushed and
 * popped around the call.
 */
using ibex4.logging;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.utils;
using ibex4.constants;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for PDFInlineContinuationWriter.</summary>
	internal class PDFInlineContinuationMarkerWriter : PDFInlineMarkerWriter, IPDFWriter
	{
		public virtual void write( WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type )
		{
			if ( obj is InlineContinuationMarker == false )
			{
				return;
			}
			InlineContinuationMarker inline_continuation_marker = ( InlineContinuationMarker ) obj;
			collectIdsAndIndexKeys( adapter, stack, tstack, inline_continuation_marker, add_objects );

			// Start-side widths are zeroed before the width is computed: width_left always, plus
			// width_end in right-to-left text or width_start otherwise.
			if ( inline_continuation_marker.getRetainStartBorder() == false )
			{
				Borders b = inline_continuation_marker.getBorders();
				if ( b != null )
				{
					b.width_left = 0;
					if ( inline_continuation_marker.getRTL() )
					{
						b.width_end = 0;
					}
					else
					{
						b.width_start = 0;
					}
				}
			}

			bool found_the_end_marker = setWordWidthByFindingEndMarker( stack, inline_continuation_marker );

			// The end border comes off after the width is set, so its width is subtracted from the
			// computed value; e.g. 46000 with width_right 500 becomes 45500.
			if ( found_the_end_marker == false && inline_continuation_marker.getRetainEndBorder() == false )
			{
				Borders b = inline_continuation_marker.getBorders();
				if ( b != null )
				{
					inline_continuation_marker.allocation_inline_progression_dimension -= b.width_right;
					b.width_right = 0;
					if ( inline_continuation_marker.getRTL() )
					{
						b.width_start = 0;
					}
					else
					{
						b.width_end = 0;
					}
				}
			}
			Transform transf = TransformationHelper.makeBorderTransform( tstack, inline_continuation_marker, inline_continuation_marker.allocation_offset_left_edge, 0 );
			transf.transformed_object = inline_continuation_marker;
			// The push must be matched by the pop after writeBorders so the caller's transform
			// stack is left as it was.
			tstack.push( transf );
			writeBorders( adapter, stack, tstack, inline_continuation_marker, add_objects );

			tstack.pop();
		}
	}
}
