/*
 * Base for the start and continuation marker writers; it sizes a marker across its line and writes
 * its borders. setWordWidthByFindingEndMarker sets the marker's width from the matching end marker
 * or from the line end. writeBorders then adjusts the marker's vertical box for leading, baseline
 * shift, padding and line height before handing it to the WriterAdapter. Both methods change the
 * marker's fields in place.
 */
using ibex4.logging;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.utils;
using ibex4.constants;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFInlineMarkerWriter.
	/// </summary>
	abstract internal class PDFInlineMarkerWriter : IDCollector
	{

		protected void writeBorders( WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects )
		{
			// A marker with no block height takes its parent's height when there is a parent.
			if ( word.allocation_block_progression_dimension == 0 )
			{
				ObjectWithAttributes parent = word.getParent();
				if ( parent != null )
				{
					word.allocation_block_progression_dimension = parent.allocation_block_progression_dimension;
				}
			}

			// These edits change the node itself, so a second writeBorders call on one marker
			// would shift and grow it again.
			word.allocation_offset_top_edge -= word.half_leading;
			word.allocation_offset_top_edge -= word.baseline_shift;

			// The transform moves up by padding_top while the height grows by both paddings; e.g.
			// 10000 with paddings 1000 and 1500 becomes 12500.
			tstack.push( TransformationHelper.makeTransform( tstack, word, 0, -word.padding_top ) );

			word.allocation_offset_top_edge += word.padding_top;
			word.allocation_block_progression_dimension += word.padding_top; // easy!!! :)))
			word.allocation_block_progression_dimension += word.padding_bottom;

			FOLine line = stack.getLine();
			// For example, a 10000-tall marker on a 12000-tall line gets the 2000 difference
			// added.
			if ( line != null && word.allocation_block_progression_dimension < line.allocation_block_progression_dimension )
			{
				// Bug ID 2006050359 fix for end marker being shorter than the line on tht tsop and bottom edges
				int diff = line.allocation_block_progression_dimension - word.allocation_block_progression_dimension;
				word.allocation_block_progression_dimension += diff;
			}

			// The background is written only when the line exists and is not right-to-left;
			// borders are written in every case.
			if ( line != null && !line.getRTL() ) // bug 200604423 off by one
			{
				adapter.writeBackground( stack, tstack, word, true, add_objects );
			}

			adapter.writeBorders( stack, tstack, word, add_objects );

			tstack.pop();
		}

		protected bool setWordWidthByFindingEndMarker( AreaStack stack, InlineMarker inline_start_of_continuation_marker )
		{
			bool found_the_end_marker = false;
			FOLine line = stack.getLine();
			if ( line == null )
			{
				return found_the_end_marker;
			}
			// Only an end marker with the same parent inline id counts, and the first match on the
			// line wins.
			long id_to_compare = inline_start_of_continuation_marker.getParentInlineId();

			foreach ( InlineLevelNode child in line )
			{
				if ( child is InlineEndMarker )
				{
					InlineEndMarker inline_end_marker = ( InlineEndMarker ) child;
					long child_id_to_compare = inline_end_marker.getParentInlineId();
					if ( child_id_to_compare == id_to_compare )
					{
						// The width runs from this marker's left edge to the end marker's left
						// edge plus end border and padding; e.g. 5000 to 20000 plus 1000 gives
						// 16000.
						inline_start_of_continuation_marker.allocation_inline_progression_dimension = inline_end_marker.allocation_offset_left_edge + inline_start_of_continuation_marker.getBorderAndPaddingEnd() - inline_start_of_continuation_marker.allocation_offset_left_edge;
						found_the_end_marker = true;
						break;
					}
				}
			}
			if ( found_the_end_marker == false )
			{
				inline_start_of_continuation_marker.allocation_inline_progression_dimension = line.allocation_inline_progression_dimension - inline_start_of_continuation_marker.allocation_offset_left_edge
					+ inline_start_of_continuation_marker.getBorderAndPaddingEnd();
			}
			inline_start_of_continuation_marker.content_inline_progression_dimension = inline_start_of_continuation_marker.allocation_inline_progression_dimension;
			FOInline iline = inline_start_of_continuation_marker.getContainingInlineOrNull();
			// Styles are cleared only inside an inline. The start side is right in RTL and left
			// otherwise, and the end side is the opposite.
			if ( iline != null )
			{
				if ( inline_start_of_continuation_marker.getRetainStartBorder() == false )
				{
					if ( inline_start_of_continuation_marker.getRTL() )
						inline_start_of_continuation_marker.setBorder( border_side.right, border_style.none );
					else
						inline_start_of_continuation_marker.setBorder( border_side.left, border_style.none );
				}
				if ( found_the_end_marker == false && inline_start_of_continuation_marker.getRetainEndBorder() == false )
				{
					if ( inline_start_of_continuation_marker.getRTL() )
						inline_start_of_continuation_marker.setBorder( border_side.left, border_style.none );
					else
						inline_start_of_continuation_marker.setBorder( border_side.right, border_style.none );
				}
			}
			return found_the_end_marker;
		}
	}
}
