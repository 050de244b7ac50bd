/*
 * Iterates intermediate-format nodes from an offset until a declarations element in the FO
 * namespace closes.
 */
namespace ibex4.intermediateformat
{
    class DeclarationsIterator : SubsetIterator
    {
        public DeclarationsIterator(IntermediateFormat inter, long offset, string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "declarations")
        {
        }
    }
}
