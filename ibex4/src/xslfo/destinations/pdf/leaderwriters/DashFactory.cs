/*
 * Turns a leader word into dashed rule segments, with all lengths in millipoints.
 * getWritableGraphics picks a routine by reference orientation. Each routine works out start and
 * end points from getStart and the inline-progression-dimension, then steps a pair of points p1
 * and p2 along that axis. It adds a Segment.absolute for each dash that passes its loop test. When
 * the thickness is positive, each routine also overwrites the word's
 * area_blockProgressionDimension with that thickness.
 */
using logical = xslfo.logical;
using renderer = xslfo.renderer;
using formattingobjects = xslfo.formattingobjects;
using sharedutil = xslfo.sharedutil;
using collections = xslfo.collections;
using constants = xslfo.constants;
using sax = xslfo.sax;
using userstructure = xslfo.userstructure;
using fonts = xslfo.fonts;
using intermediate = xslfo.intermediate;
using pdf = xslfo.destinations.pdf;
using destinations = xslfo.destinations;
using properties = xslfo.properties;
using xml = xslfo.xml;
using tags = xslfo.xml.tags;
using color = xslfo.color;
using formattingproperties = xslfo.formattingproperties;
using formatter = xslfo.formatter;
using utils = xslfo.utils;
using cmds = xslfo.destinations.pdf.cmds;
using graphics = xslfo.destinations.pdf.graphics;
using leaderwriters = xslfo.destinations.pdf.leaderwriters;
using torbera.logical;

namespace xslfo.destinations.pdf.leaderwriters
{
	/// <summary>
	/// Dash higher layer code working.
	/// </summary>
	internal class DashFactory
	{
		/// <summary>
		/// dash length in mpts
		/// </summary>
		private const int DASH_LEN = 4000;

		/// <summary>
		/// dash segment space in mpts
		/// </summary>
		private const int DASH_SPACE = 8000;

		/// <summary>
		/// No one should create dash factories.
		/// </summary>
		private DashFactory()
		{
		}

		/// <summary>
		/// #method getWritableGraphics
		/// #in word Word being layed out.
		/// #in rc Rendering Context.
		/// #return A List of segments.
		///
		/// Make a list of segments that need to be laid out.
		/// </summary>
		public static utils.SegmentListHolder getWritableGraphics(formattingobjects.FOWordLeader word, renderer.RenderingContext rc)
		{
			// Returned empty when word or rc is null.
			var ret = new utils.SegmentListHolder(rc);
			if (word == null || rc == null)
			{
				return ret;
			}

			// A zero block dimension is taken from the parent before dispatch, because the 180
			// routine reads it to place the rule.
			if (word.area_blockProgressionDimension == 0)
			{
				var p = word.getParent();
				if (p != null)
				{
					word.area_blockProgressionDimension = p.area_blockProgressionDimension;
				}
			}

			// Any orientation that is not listed falls through to the zero-degree routine.
			switch (word.traits_orientation)
			{
				case xslfo.constants.eReferenceOrientation.one_eighty:
					getWritableGraphics180(ret, word, rc);
					break;
				case xslfo.constants.eReferenceOrientation.two_seventy:
					getWritableGraphics270(ret, word, rc);
					break;
				case xslfo.constants.eReferenceOrientation.ninety:
					getWritableGraphics090(ret, word, rc);
					break;
				case xslfo.constants.eReferenceOrientation.zero:
				default:
					getWritableGraphics000(ret, word, rc);
					break;
			}

			return ret;
		}

		/// <summary>
		/// Returns the end indent instead of the start indent when traits_rtl is set.
		/// </summary>
		private static int getStartIndent(formattingobjects.FOWordLeader word)
		{
			var n = word.getIndentStartEx();
			if (word.traits_rtl == true)
			{
				n = word.getIndentEndEx();
			}

			return n;
		}

		private static int getThickness(formattingobjects.FOWordLeader word)
		{
			/// rule thickness including any borders
			return word.get((short) xslfo.constants.ePropertyName.RULE_THICKNESS).getMps(word);
		}

		/// <summary>
		/// reads the alignment adjust property
		/// </summary>
		/// <param name="word"></param>
		private static void applyAlignmentAdjust(formattingobjects.FOWordLeader word, XY start, XY end)
		{
			var p = word.get((short) xslfo.constants.ePropertyName.ALIGNMENT_ADJUST);
			p.getString(word);
		}

		/// <summary>
		/// position the rule vertically
		/// </summary>
		/// <param name="word"></param>
		/// <param name="start"></param>
		private static void adjustForLineThickness(formattingobjects.FOWordLeader word, XY start)
		{
			// Lowers start.y by half the thickness using integer division. A thickness of 1000
			// gives 500, and 1001 also gives 500.
			var thick = getThickness(word);
			/// eff. a shift up by a inlf. dim.
			start.y -= thick / 2;
		}

		/// <summary>
		/// Horizontal, left to right. Each dash is DASH_LEN long and begins DASH_SPACE after the
		/// previous start, which leaves 4000 gaps. With start.x 0 and a width of 30000, the dashes
		/// are 8000–12000, 16000–20000 and 24000–28000. The next dash would end at 36000, which is
		/// not below end.x, so the loop stops.
		/// </summary>
		private static void getWritableGraphics000(utils.SegmentListHolder result, formattingobjects.FOWordLeader word, renderer.RenderingContext rc)
		{
			getStartIndent(word);
			var thick = getThickness(word);
			var color = word.traits.color;

			var start = word.getStart();
			var end = new XY();
			end.x = start.x + word.area_inlineProgressionDimension;
			applyAlignmentAdjust(word, start, end);
			adjustForLineThickness(word, start);
			// Set after the thickness shift so that the rule stays horizontal.
			end.y = start.y;

			if (thick > 0)
			{
				{{
					var p1 = new XY(start);
					var p2 = new XY(start);
					p1.x += DASH_SPACE;
					p2.x = p1.x + DASH_LEN;

					word.area_blockProgressionDimension = thick;

					while (p2.x < end.x)
					{
						var x = logical.Segment.absolute(rc, p1, p2, thick, 100, color);
						result.add(x);
						p1.x += DASH_SPACE;
						p2.x = p1.x + DASH_LEN;
					}
				}}
			}
		}

		/// <summary>
		/// Mirror of the zero-degree case, stepping leftward. Instead of a plain half-thickness
		/// shift, the rule is raised when the area top lies above its bottom edge. With start.y
		/// 10000 and thickness 2000, the bottom is 9000. With area_y 20000 and a block dimension of
		/// 5000, the top is 15000, so start.y moves up by 6000 to 16000.
		/// </summary>
		private static void getWritableGraphics180(utils.SegmentListHolder result, formattingobjects.FOWordLeader word, renderer.RenderingContext rc)
		{
			getStartIndent(word);
			var thick = getThickness(word);
			var color = word.traits.color;

			/// get logical pos of rule start and end
			var start = word.getStart();
			var end = new XY();
			end.x = start.x - word.area_inlineProgressionDimension;
			applyAlignmentAdjust(word, start, end);
			end.y = start.y;

			var bottom = start.y - thick / 2;
			// Reads the block dimension before it is overwritten with the thickness below.
			var top = word.area_y - word.area_blockProgressionDimension;
			var shift = top - bottom;

			if (shift > 0)
			{
				start.y += shift;
				end.y = start.y;
			}

			if (thick > 0)
			{
				{{
					var p1 = new XY(start);
					var p2 = new XY(start);
					p1.x -= DASH_SPACE;
					p2.x = p1.x - DASH_LEN;

					word.area_blockProgressionDimension = thick;

					while (p2.x > end.x)
					{
						var x = logical.Segment.absolute(rc, p1, p2, thick, 100, color);
						result.add(x);
						p1.x -= DASH_SPACE;
						p2.x = p1.x - DASH_LEN;
					}
				}}
			}
		}

		/// <summary>
		/// Vertical, increasing y. Dashes are 4000 long on an 8000 period, and a dash is drawn only
		/// if 4000 more still fits before end.y. From 0 to 30000, the dashes are 4000–8000,
		/// 12000–16000 and 20000–24000. The next one, 28000–32000, fails because 36000 is not below
		/// 30000.
		/// </summary>
		private static void getWritableGraphics090(utils.SegmentListHolder result, formattingobjects.FOWordLeader word, renderer.RenderingContext rc)
		{
			getStartIndent(word);
			var thick = getThickness(word);
			var color = word.traits.color;

			var start = word.getStart();
			var end = new XY();
			end.x = start.x;
			end.y = start.y + word.area_inlineProgressionDimension;
			applyAlignmentAdjust(word, start, end);
			start.y -= thick / 2;

			if (thick > 0)
			{
				{{
					var p1 = new XY(start);
					var p2 = new XY(start);
					p1.y += DASH_LEN;
					p2.y = p1.y + DASH_LEN;

					word.area_blockProgressionDimension = thick;

					while (p2.y +/* shorten end by length*/ DASH_LEN < end.y)
					{
						var x = logical.Segment.absolute(rc, p1, p2, thick, 100, color);
						result.add(x);
						p1.y += DASH_SPACE;
						p2.y += DASH_SPACE;
					}
				}}
			}
		}

		/// <summary>
		/// Downward mirror of the 90-degree case. end.y is computed before the half-thickness
		/// shift, and the same 4000 lookahead applies below end.y.
		/// </summary>
		private static void getWritableGraphics270(utils.SegmentListHolder result, formattingobjects.FOWordLeader word, renderer.RenderingContext rc)
		{
			getStartIndent(word);
			var thick = getThickness(word);
			var color = word.traits.color;

			var start = word.getStart();
			var end = new XY();
			end.x = start.x;
			end.y = start.y - word.area_inlineProgressionDimension;
			applyAlignmentAdjust(word, start, end);
			adjustForLineThickness(word, start);

			if (thick > 0)
			{
				{{
					var p1 = new XY(start);
					var p2 = new XY(start);
					p1.y -= DASH_LEN;
					p2.y = p1.y - DASH_LEN;

					word.area_blockProgressionDimension = thick;

					while (p2.y - /* shorten end by length*/ DASH_LEN > end.y)
					{
						var x = logical.Segment.absolute(rc, p1, p2, thick, 100, color);
						result.add(x);
						p1.y -= DASH_SPACE;
						p2.y -= DASH_SPACE;
					}
				}}
			}
		}
	}
}
