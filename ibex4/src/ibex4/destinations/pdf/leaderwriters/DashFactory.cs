/*
 * Turns a leader into a row of fixed-size dashes. A horizontal span runs from the leader's start
 * point across its allocated inline width. That span is filled with dash segments that repeat
 * every DASH_SPACE units, each DASH_LEN long and as thick as a length property read from the
 * leader. getWritableGraphics guards its inputs and fills in a missing block-progression dimension
 * from the parent before drawing starts.
 */
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.color;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.utils;
using ibex4.properties;

namespace ibex4.destinations.pdf.leaderwriters {
	internal  class DashFactory
	{
		/// <summary>
		/// A dash starts every DASH_SPACE units, so each 8000-unit step holds 4000 units of dash
		/// followed by 4000 units of gap.
		/// </summary>
		private const int DASH_LEN   = 40 * 100;
		private const int DASH_SPACE = 80 * 100;

		private DashFactory() {}

		public static SegmentListWrapper getWritableGraphics(FOLeader word, RenderingContext rc)
		{
			SegmentListWrapper result = new SegmentListWrapper(rc);

			// Null inputs yield an empty wrapper rather than an exception.
			if(word == null || rc == null)
			{
				return result;
			}

			// A zero block-progression dimension is replaced by the parent's value. The drawing
			// step later overwrites it with the thickness whenever the thickness is positive.
			if(word.allocation_block_progression_dimension == 0)
			{
				ObjectWithAttributes parent = word.getParent();
				if(parent != null)
				{
					word.allocation_block_progression_dimension = parent.allocation_block_progression_dimension;
				}
			}
			getWritableGraphics000(result, word, rc);
			return result;
		}

		private static int getStartIndent(FOLeader word)
		{
			int start_indent = word.getIndentStart();
			if(word.traits_rtl)
			{
				start_indent = word.getIndentEnd();
			}
			return start_indent;
		}		
		
		private static int getThickness(FOLeader word)
		{
			int thickness    = word.@get((short)147).getMps(word);
			return thickness;
		}

		private static void applyAlignmentAdjust(FOLeader word, XY start, XY end)
		{
			Property pal = word.@get((short)91);
			string alignment_adjust = pal.getString(word);
		}

		private static void getWritableGraphics000(SegmentListWrapper result, FOLeader word, RenderingContext rc)
		{
			int start_indent = getStartIndent(word);
			int thickness    = getThickness(word);

			FOColour color = word.foreground_color;

			ibex4.logical.XY start = word.getStart();
			ibex4.logical.XY end   = new XY();
			end.ax = start.ax + word.allocation_inline_progression_dimension;
			applyAlignmentAdjust(word, start, end);
			end.ay = start.ay;

			// A zero or negative thickness draws nothing and leaves the wrapper empty.
			if(thickness > 0)
			{
				XY dash_start = new XY(start);
				XY dash_end   = new XY(start);

				dash_start.ax += DashFactory.DASH_SPACE;
				dash_end.ax    = dash_start.ax + DASH_LEN;

				word.allocation_block_progression_dimension = thickness;
				// ok, now draw the dashes, make sure we finish before overrunning
				while(dash_end.ax < end.ax)
				{
					// Example with start.ax 0 and an allocated width of 30000: dashes run
					// 8000–12000, 16000–20000 and 24000–28000. The next dash would end at 36000,
					// which is past 30000, so the loop stops. The first dash begins one full
					// DASH_SPACE after the start.
					Segment g = Segment.absolute(rc, dash_start, dash_end, thickness, color);
					result.push_back(g);
					dash_start.ax += DASH_SPACE;
					dash_end.ax    = dash_start.ax + DASH_LEN;
				}
			}
		}
	 }    
}
