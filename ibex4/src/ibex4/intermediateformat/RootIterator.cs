/*
 * Iterates intermediate-format nodes from an offset until the root element in the FO namespace
 * closes.
 */
namespace ibex4.intermediateformat
{
    class RootIterator : SubsetIterator
    {
        public RootIterator(IntermediateFormat inter, long offset, string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "root")
        {
        }
    }
}
