/*
 * A drawable line segment for the page layout. Factory methods fill one coordinate set, set the
 * mode flag and line width, store the priority argument as z_index and, in some overloads, store
 * the colour as background_color. Layout asks recalculateBlockProgressionDimension for the
 * vertical space the line takes. positionObjectsOnPage later fixes the absolute ends of a relative
 * segment from the final x/y. align shifts a segment sideways, and getWriter hands it to
 * PDFSegmentWriter for output.
 */
namespace ibex4.logical
{
	using ibex4.logical;
	using ibex4.destinations.pdf.writers;
	using ibex4.color;
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.interfaces;

	/// <summary>
	/// A line with a width. Either the relative or the absolute coordinates are in use, chosen by
	/// _relative. Relative ones are offsets from x/y.
	/// </summary>
	internal class Segment : GraphicObjectWithAttributes,IPDFWritable
	{
		public int relativeX1; 
		public int relativeY1;
		public int relativeX2;
		public int relativeY2;
		public int absoluteX1;
		public int absoluteY1;
		public int absoluteX2;
		public int absoluteY2;

		public bool _relative;
		public int lineWidth;

		public Segment(RenderingContext rc)
			:base(rc)
		{
		}

		public static Segment absolute(RenderingContext rc, int x1, int y1, int x2, int y2, int lineWidth, int prior)
		{
			Segment ret = new Segment(rc);
			ret._relative = false;
			ret.absoluteX1 =x1;
			ret.absoluteX2 =x2;
			ret.absoluteY1 =y1;
			ret.absoluteY2 =y2;
			ret.lineWidth= lineWidth;
			// The priority argument becomes the drawing order held in z_index.
			ret.z_index = prior;
			return ret;
		}

		public static Segment absolute(RenderingContext rc, int x1, int y1, int x2, int y2, int lineWidth, int prior, FOColour color)
		{
			Segment ret = new Segment(rc);
			// The line colour is kept in background_color, which the coloured overloads set and
			// the others leave alone.
			ret.background_color = color;
			ret._relative = false;
			ret.absoluteX1 =x1;
			ret.absoluteX2 =x2;
			ret.absoluteY1 =y1;
			ret.absoluteY2 =y2;
			ret.lineWidth= lineWidth;
			ret.z_index = prior;
			return ret;
		}

		public static Segment relative(RenderingContext rc, int x1, int y1, int x2, int y2, int lineWidth, int prior)
		{
			Segment ret = new Segment(rc);
			ret._relative = true;
			ret.relativeX1 =x1;
			ret.relativeX2 =x2;
			ret.relativeY1 =y1;
			ret.relativeY2 =y2;
			ret.lineWidth= lineWidth;
			ret.z_index = prior;
			return ret;
		}

		public static Segment relative(RenderingContext rc, int x1, int y1, int x2, int y2, int lineWidth, int prior, FOColour color)
		{
			Segment ret = new Segment(rc);
			ret.background_color = color;
			ret._relative = true;
			ret.relativeX1 =x1;
			ret.relativeX2 =x2;
			ret.relativeY1 =y1;
			ret.relativeY2 =y2;
			ret.lineWidth= lineWidth;
			ret.z_index = prior;
			return ret;
		}

		public static Segment absolute(RenderingContext rc, XY start, XY end, int lineWidth, int prior)
		{
			// The XY overloads take only the ax/ay values of each point.
			return absolute(rc, start.ax,start.ay,end.ax,end.ay,lineWidth,prior);
		}

		public static Segment absolute(RenderingContext rc, XY start, XY end, int lineWidth, int prior, FOColour c)
		{
			return absolute(rc, start.ax,start.ay,end.ax,end.ay,lineWidth,prior,c);
		}

		public static Segment absolute(RenderingContext rc, XY start, XY end, int lineWidth, FOColour c)
		{
			// This overload has no priority argument and always uses z_index 0.
			return absolute(rc, start.ax,start.ay,end.ax,end.ay,lineWidth,0,c);
		}

		public static Segment relative(RenderingContext rc, XY start, XY end, int lineWidth, int prior)
		{
			return relative(rc,start.ax,start.ay,end.ax,end.ay,lineWidth,prior);
		}

		public override int recalculateBlockProgressionDimension()
		{
			if (_relative) 
			{
				// The height is the vertical distance between the ends plus the line width. For
				// example, Y1=100, Y2=400 and lineWidth=20 give 320 whichever end is higher.
				// Relative and absolute modes give the same height after positioning, because both
				// ends are moved by the same y.
				allocation_block_progression_dimension  =  System.Math.Abs(relativeY1-relativeY2);
				allocation_block_progression_dimension +=  lineWidth;
			} 
			else 
			{
				allocation_block_progression_dimension  =  System.Math.Abs(absoluteY1-absoluteY2);
				allocation_block_progression_dimension +=  lineWidth;
			}
			return allocation_block_progression_dimension;
		}

		/// <summary>
		/// Absolute coordinates of a relative segment are valid only after this runs with the final
		/// x/y. Absolute segments are left untouched.
		/// </summary>
		public override void positionObjectsOnPage(LogicalPage page)
		{
			if (_relative)
			{
				// For example, x=1000 and relativeX1=50 give absoluteX1=1050. Each call recomputes
				// from the stored offsets, so running it again after x changes does not add the
				// move twice.
				absoluteX1 = relativeX1 + x;
				absoluteX2 = relativeX2 + x;
				absoluteY1 = relativeY1 + y;
				absoluteY2 = relativeY2 + y;
			}
		}

		/// <summary>
		/// Moves both ends right by moveRight, or left if it is negative. A relative segment only
		/// changes its offsets, so the absolute ends follow the next time positionObjectsOnPage
		/// runs.
		/// </summary>
		public void align(int moveRight)
		{
			if (_relative)
			{
				relativeX1 += moveRight;
				relativeX2 += moveRight;
			}
			else
			{
				absoluteX1 += moveRight;
				absoluteX2 += moveRight;
			}
		}

		public override IPDFWriter getWriter()
		{
			return new PDFSegmentWriter();
		}
	}
}
