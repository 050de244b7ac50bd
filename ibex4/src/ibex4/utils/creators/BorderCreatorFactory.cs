namespace ibex4.utils.creators;

using collections;
using formattingobjects.tables;
using logical;
using renderer;

// this builds a pipeline out of primitive functions
// which helps shorten up the code when the code is writing 
// calls that might occur in different order.
// would rather run directly from parent checks instead of this condtionals.
abstract class BorderCreatorFactory
{
    public static BorderCreator create(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)
    {
        // Table cells get a creator for cells; every other source gets the plain clipped-lines
        // creator.
        if( source is FOTableCell) {
            return new BorderCreator_Cells_ClippedLines(rc, source, block); // there's a class for each of these combinations. This one does not do edge filtering based on the layout of cells.  All it does is clip lines so they don't stick out too far on either end.  
        }
        return new BorderCreator_ClippedLines(rc, source, block); // this is the regular border creator for blocks that don't have borders that point into them.
    }
}
