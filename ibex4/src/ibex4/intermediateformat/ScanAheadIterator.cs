/*
 * Restarts at another iterator's current start element and, having no halting element, reads on
 * until the document ends.
 */
using ibex4.logging;

namespace ibex4.intermediateformat
{
    class ScanAheadIterator : SubsetIterator
    {
        public ScanAheadIterator(IntermediateFormat inter, IFIterator other)
            : base(inter, other.getOffsetOfCurrentElement(), inter.getTempFileFullPath())
        {
        }
    }
}
