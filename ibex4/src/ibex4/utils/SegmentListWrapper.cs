/*
 * Groups graphic segments that share one origin. Segments are added with push_back, each is placed
 * at the wrapper's own x and y, and the wrapper's block-progression dimension is the largest of
 * theirs.
 */
namespace ibex4.utils
{
    using ibex4.collections;
    using ibex4.destinations.pdf.writers;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.renderer;
    using System;

    internal class SegmentListWrapper : ObjectWithAttributes, IPDFWritable
    {
        /// <summary>
        /// Holds only non-null segments added through push_back. getSegments returns this same
        /// list, so changes made through it show up here.
        /// </summary>
        protected GenericList _segments = new GenericList();

        public SegmentListWrapper(RenderingContext rc) : base(rc)
        {
        }

        public void push_back(GraphicObjectWithAttributes segment)
        {
            if (segment != null)
            {
                this._segments.push_back(segment);
            }
        }

        public void clear()
        {
            this._segments.clear();
        }

        /// <summary>
        /// Static so it can be called on a null reference. Both null and a wrapper with no segments
        /// count as empty.
        /// </summary>
        public static bool empty(SegmentListWrapper other)
        {
            return ((other == null) || (other.size() == 0));
        }

        public GenericList getSegments()
        {
            return this._segments;
        }

        public IPDFWriter getWriter()
        {
            return new PDFSegmentListHolderWriter();
        }

        public virtual void positionObjectsOnPage(LogicalPage page)
        {
            for (int i = 0; i < this._segments.Count; i++)
            {
                GraphicObjectWithAttributes attributes = (GraphicObjectWithAttributes) this._segments[i];
                // Every segment gets the wrapper's x and y, so all segments start from the same
                // point before each places itself.
                attributes.x = base.x;
                attributes.y = base.y;
                attributes.positionObjectsOnPage(page);
            }
        }

        public int recalculateBlockProgressionDimension()
        {
            // Reset first so the maximum starts from zero, and an empty list gives 0. For example,
            // segments reporting 10 and 25 give 25.
            base.block_p_d = 0;
            if (this._segments != null)
            {
                for (int i = 0; i < this._segments.Count; i++)
                {
                    GraphicObjectWithAttributes attributes = (GraphicObjectWithAttributes) this._segments[i];
                    base.block_p_d = Math.Max(attributes.recalculateBlockProgressionDimension(), base.block_p_d);
                }
            }
            return base.block_p_d;
        }

        public int size()
        {
            return this._segments.Count;
        }
    }
}
