/*
 * Iterates intermediate-format nodes from an offset until an instream-foreign-object element in
 * the FO namespace closes.
 */
using ibex4.collections;

namespace ibex4.intermediateformat
{
    class SVGIterator : SubsetIterator
    {
        public SVGIterator(IntermediateFormat inter, long offset, string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "instream-foreign-object")
        {
        }
    }
}
