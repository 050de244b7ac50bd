/*
 * Writes the borders and background of an inline start marker. After collecting ids and index
 * keys, it sizes the marker to its end marker or to the line end. It takes off the right border
 * width when the inline does not end on this line and the end border is not retained. It then
 * writes borders inside a pushed border transform. Unlike the continuation writer, it keeps the
 * start-side border widths.
 */
using ibex4.logging;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.utils;
using ibex4.constants;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for PDFInlineStartMarkerWriter.</summary>
	internal class PDFInlineStartMarkerWriter : PDFInlineMarkerWriter, IPDFWriter
	{
		public virtual void write( WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type )
		{
			if ( obj is InlineStartMarker == false )
			{
				return;
			}

			InlineStartMarker inline_start_of_continuation_marker = ( InlineStartMarker ) obj;
			collectIdsAndIndexKeys( adapter, stack, tstack, inline_start_of_continuation_marker, add_objects );

			bool found_the_end_marker = setWordWidthByFindingEndMarker( stack, inline_start_of_continuation_marker );

			// For example, a computed width of 30000 with width_right 400 becomes 29600, and the
			// right width is then zeroed.
			if ( found_the_end_marker == false && inline_start_of_continuation_marker.getRetainEndBorder() == false )
			{
				Borders borders = inline_start_of_continuation_marker.getBorders();
				if ( borders != null )
				{
					inline_start_of_continuation_marker.allocation_inline_progression_dimension -= borders.width_right; // right because this is at the start of the fo:line
					borders.width_right = 0;
				}
			}

			Transform transf = TransformationHelper.makeBorderTransform( tstack, inline_start_of_continuation_marker, inline_start_of_continuation_marker.allocation_offset_left_edge, 0 );
			transf.transformed_object = inline_start_of_continuation_marker;
			tstack.push( transf );
			writeBorders( adapter, stack, tstack, inline_start_of_continuation_marker, add_objects );
			tstack.pop();
		}
	}
}
