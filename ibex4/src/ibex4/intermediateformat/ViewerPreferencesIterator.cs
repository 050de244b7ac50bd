/*
 * Iterates intermediate-format nodes from an offset until a viewer-preferences element in the ibex
 * namespace closes.
 */
namespace ibex4.intermediateformat
{
    class ViewerPreferencesIterator : SubsetIterator
    {
        public ViewerPreferencesIterator(IntermediateFormat inter, long offset, string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "viewer-preferences")
        {
        }
    }
}
