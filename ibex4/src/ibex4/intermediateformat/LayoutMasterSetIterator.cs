/*
 * Iterates intermediate-format nodes from an offset until a layout-master-set element in the FO
 * namespace closes.
 */
namespace ibex4.intermediateformat
{
    class LayoutMasterSetIterator : SubsetIterator
    {
        public LayoutMasterSetIterator(IntermediateFormat inter, long value, string temp_file_name)
            : base(inter, value, temp_file_name, halting_namespace_enum.fo, "layout-master-set")
        {
        }
    }
}
