/*
 * Builds the line segments that draw a leader as a rule. getWritableGraphics first fills in a zero
 * block-progression dimension from the parent, then picks one of four builders by the word's
 * reference orientation. Each builder reads the thickness and colour and computes start and end
 * points from the word's start position and inline-progression dimension. It corrects the position
 * for the thickness, then adds one segment, or for a double line two segments a third as thick
 * separated by getGap. A positive thickness also overwrites the word's block-progression
 * dimension, so a second call sees the changed value.
 */
namespace xslfo.destinations.pdf.leaderwriters
{
	using torbera.logical;
	using xslfo.color;
	using xslfo.constants;
	using xslfo.formattingobjects;
	using xslfo.logical;
	using xslfo.utils;
	using xslfo.properties;
	using xslfo.renderer;
	using torbera.logging;

	/// <summary>
	/// Used only through static members; the private constructor blocks instantiation.
	/// </summary>
	internal class RuleFactory
	{
		/// <summary>
		/// Property id passed to word.get in getThickness to read the thickness, converted with
		/// getMps.
		/// </summary>
		private const short RULE_THICKNESS_ID = 153;
		/// <summary>
		/// Property id read in applyAlignmentAdjust.
		/// </summary>
		private const short ALIGNMENT_ADJUST_ID = 91;

		private RuleFactory(){}

		/// <summary>
		/// Always returns a holder, which stays empty when word or rc is null or when the chosen
		/// builder finds a thickness of zero or below.
		/// </summary>
		public static SegmentListHolder getWritableGraphics(FOWordLeader word,RenderingContext rc,bool doubleLine)
		{
			SegmentListHolder result = new SegmentListHolder(rc);
			if (word == null || rc == null) 
			{
				return result;
			}
			
			// A zero block-progression dimension is replaced by the parent's, because the builders
			// use it to work out how far the line must move; with no parent it stays zero.
			if (word.area_blockProgressionDimension == 0) 
			{
				ObjectWithAttributes parentBlock = word.getParent();
				if (parentBlock!=null) 
				{
					word.area_blockProgressionDimension = parentBlock.area_blockProgressionDimension;
				}
			}

			// Any orientation other than the three rotated ones, including values outside the four
			// named, is drawn as zero.
			switch(word.traits_orientation) 
			{
				case eReferenceOrientation.one_eighty:
					getWritableGraphics180(result,word,rc,doubleLine);
					break;
				case eReferenceOrientation.two_seventy:
					getWritableGraphics270(result,word,rc,doubleLine);
					break;
				case eReferenceOrientation.ninety:
					getWritableGraphics090(result,word,rc,doubleLine);
					break;
				case eReferenceOrientation.zero:
					getWritableGraphics000(result,word,rc,doubleLine);
					break;
				default:
					getWritableGraphics000(result,word,rc,doubleLine);
					break;
			}

			return result;
		}

		private static int getStartIndent(FOWordLeader word)
		{
			// For right-to-left text the end indent is used in place of the start indent.
			int start_indent = word.getIndentStartEx();
			if (word.traits_rtl) 
			{
				start_indent = word.getIndentEndEx();
			}
			
			return start_indent;
		}

		private static int getThickness(FOWordLeader word)
		{
			int thickness = word.get(RULE_THICKNESS_ID).getMps(word);
			return thickness;
		}

		private static void applyAlignmentAdjust(FOWordLeader word,XY start,XY end) 
		{
			Property property = word.get(ALIGNMENT_ADJUST_ID);
			string adjustment = property.getString(word);
		}

		private static void adjustForLineThickness(FOWordLeader word,XY start)
		{
			int thickness = getThickness(word);
			// Integer division halves the thickness, so a thickness of 1001 moves y by 500.
			start.y = start.y - (thickness / 2);
		}

		private static void getWritableGraphics000(SegmentListHolder result,FOWordLeader word,RenderingContext rc,bool doubleLine)
		{
			int start_indent = getStartIndent(word);

			int thickness = getThickness(word);

			FOColour colour = word.traits.color;

			XY start = new XY();
			XY end = new XY();
			// start is replaced by the word's own start point, so the XY created above is
			// discarded.
			start = word.getStart();
			end.x = start.x + word.area_inlineProgressionDimension;
			
			applyAlignmentAdjust(word,start,end);

			adjustForLineThickness(word,start);

			end.y = start.y; 

			// pre line thickness y adjustment
			int j = end.y - (thickness / 2);
			int k = word.area_y - word.area_blockProgressionDimension;
			// Worked example: with thickness 1000, start.y 10000 becomes 9500 after the shift, so
			// j = 9000; with area_y 12000 and block-progression 2000, k = 10000 and i = 1000, so
			// start.y moves to 10500. When i is zero or negative the point stays where it is.
			int i = k - j;
			if (i > 0) 
			{
				start.y = start.y + i;
			}
		
			end.y = start.y;

			if (thickness > 0)
			{
				// The word's block-progression dimension becomes the thickness, replacing the
				// value used in the check above.
				word.area_blockProgressionDimension = thickness;
				if (doubleLine == false)
				{
					Segment s = Segment.absolute(rc,start,end,thickness,100,colour);

					result.add(s);
				}
				else
				{
					// Double line: each stroke is a third of the thickness, and the second is
					// drawn after the gap is subtracted from both y values.
					Segment s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
					int gap = getGap(thickness);
					start.y = start.y - gap;
					end.y = end.y - gap;
					s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
				}
			}

		}

		private static int getGap(int thickness) 
		{
			// Two thirds of the thickness with a floor of 1000: thickness 3000 gives 2000, while
			// thickness 600 gives 400, which is raised to 1000.
			int gap = thickness * 2 / 3;
			if (gap < 1000) 
			{
				gap = 1000;
			}
			return gap;
		}

		private static void getWritableGraphics180(SegmentListHolder result,FOWordLeader word,RenderingContext rc,bool doubleLine)
		{
			int start_indent = getStartIndent(word);
			int thickness = getThickness(word);

			FOColour colour = word.traits.color;

			XY start = new XY();
			XY end = new XY();
			start = word.getStart();
			
			// At 180 degrees the line runs toward smaller x from the start point.
			end.x = start.x - word.area_inlineProgressionDimension;
			
			applyAlignmentAdjust(word,start,end);

			// Unlike the zero case, start is not shifted by half the thickness before the j, k, i
			// check below.
			end.y = start.y;
			
			// pre line thickness y adjustment
			int j = end.y - (thickness / 2);
			int k = word.area_y - word.area_blockProgressionDimension;
			int i = k - j;
			if (i > 0) 
			{
				start.y = start.y + i;
			}
			end.y = start.y;

			if (thickness > 0)
			{
				word.area_blockProgressionDimension = thickness;
				if (doubleLine == false)
				{
					// end is passed first, so the segment runs from the smaller x toward the start
					// point.
					Segment s = Segment.absolute(rc,end,start,thickness,100,colour);
					result.add(s);
				}
				else
				{
					Segment s = Segment.absolute(rc,end,start,thickness/3,100,colour);
					result.add(s);
					int gap = getGap(thickness);
					start.y = start.y - gap;
					end.y = end.y - gap;
					s = Segment.absolute(rc,end,start,thickness/3,100,colour);
					result.add(s);
				}
			}
		}

		private static void getWritableGraphics090(SegmentListHolder result,FOWordLeader word,RenderingContext rc,bool doubleLine)
		{
			int start_indent = getStartIndent(word);

			int thickness = getThickness(word);

			FOColour colour = word.traits.color;

			XY start = new XY();
			XY end = new XY();
			start = word.getStart();

			end.x = start.x;
			// At 90 degrees the line is vertical and extends toward larger y by the
			// inline-progression dimension.
			end.y = start.y + word.area_inlineProgressionDimension;

			applyAlignmentAdjust(word,start,end);

			// Only start is shifted by half the thickness; end keeps its y.
			start.y = start.y - (thickness / 2);

			if (thickness > 0)
			{
				word.area_blockProgressionDimension = thickness;
				if (doubleLine == false)
				{
					Segment s = Segment.absolute(rc,start,end,thickness,100,colour);
					result.add(s);
				}
				else
				{
					Segment s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
					int gap = getGap(thickness);
					// For vertical lines the second stroke is offset in x rather than y.
					start.x = start.x - gap;
					end.x = end.x - gap;
					s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
				}
			}

		}

		private static void getWritableGraphics270(SegmentListHolder result,FOWordLeader word,RenderingContext rc,bool doubleLine)
		{
			int start_indent = getStartIndent(word);

			int thickness = getThickness(word);

			FOColour colour = word.traits.color;

			XY start = new XY();
			XY end = new XY();
			start = word.getStart();
			end.x = start.x;
			// At 270 degrees the line extends toward smaller y.
			end.y = start.y - word.area_inlineProgressionDimension;

			applyAlignmentAdjust(word,start,end);

			adjustForLineThickness(word,start);

			if (thickness > 0)
			{
				word.area_blockProgressionDimension = thickness;
				if (doubleLine == false)
				{
					Segment s = Segment.absolute(rc,start,end,thickness,100,colour);
					result.add(s);
				}
				else
				{
					Segment s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
					int gap = getGap(thickness);
					start.x = start.x - gap;
					end.x = end.x - gap;
					s = Segment.absolute(rc,start,end,thickness/3,100,colour);
					result.add(s);
				}
			}

		}

	}

}
