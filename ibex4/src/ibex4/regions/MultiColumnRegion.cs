/*
 * Lays out a region body as equal-width columns separated by a gap taken from the parent region.
 * The column width is computed lazily from the region's inline dimension. getFormattingSubRegion
 * builds and caches a single reference area of that width, spanning the region's full block
 * dimension. getColumnNFRA also triggers the width calculation before returning.
 */
using ibex4.collections;
using ibex4.logging;
using ibex4.logical;
using ibex4.constants;
using ibex4.renderer;
namespace ibex4.regions
{
    internal class MultiColumnRegion : FORegionBody
    {
        private GenericMap _firstNFRAs = new GenericMap();
        private NormalFlowReferenceArea _first_nfra;
        private int _ncols;
        private int _gap;
        private int _totalAvailable;
        private int _one_column_width;
        public MultiColumnRegion(RenderingContext rc, string name, int colCount, eRegionType type) : base(rc, name, type, 0)
        {
            _ncols = colCount;
        }

        /// <summary>
        /// needs to called when we know the width of the region
        /// </summary>
        private void calculateOneColumnWidth()
        {
            // Total block length across all columns, e.g. 3 columns of 500 each give 1500.
            _totalAvailable = _ncols * allocation_block_progression_dimension;
            int net_inline_dim = allocation_inline_progression_dimension;

            // Example: width 1000, 3 columns and gap 20 leave 1000 - 2*20 = 960, so each column is
            // 320 wide.
            net_inline_dim -= (_ncols - 1) * _gap; // remove the gaps)
            if (_ncols == 0)
            {
                Logger.getLogger().warning("FORegion has no columns");
                return;
            }
            _one_column_width = net_inline_dim / _ncols;
        }

        public NormalFlowReferenceArea getFormattingSubRegion(RenderingContext rc, FORegion parentRegion)
        {
            if (_first_nfra == null)
            {
                // The gap is read before the width is computed, since calculateOneColumnWidth
                // subtracts it.
                _gap = parentRegion.getGap();
                // A zero width means it is not yet computed. With no columns it stays zero and is
                // recomputed on each call.
                if (_one_column_width == 0)
                    calculateOneColumnWidth();
                _first_nfra = new NormalFlowReferenceArea(rc);
                _first_nfra.allocation_inline_progression_dimension = _one_column_width;
                _first_nfra.allocation_offset_left_edge = 0;
                _first_nfra.allocation_offset_top_edge = 0;
                _first_nfra.content_inline_progression_dimension = _one_column_width;
                _first_nfra.allocation_block_progression_dimension = allocation_block_progression_dimension;
                _first_nfra.setParent(parentRegion);
                _first_nfra.calcTraits();
            }
            return _first_nfra;
        }


        /// <param name="colno">-1 to fill the region, 0 is the first</param>
        public NormalFlowReferenceArea getColumnNFRA(RenderingContext rc, FORegion parentRegion, int colno, bool blockIsInAllColumns)
        {
            if (_one_column_width == 0)
                calculateOneColumnWidth();
            if (blockIsInAllColumns)
                colno = -1;

            return null;
        }
    }
}
