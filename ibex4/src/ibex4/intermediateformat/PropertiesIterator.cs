/*
 * Iterates intermediate-format nodes from an offset until a properties element in the ibex
 * namespace closes.
 */
namespace ibex4.intermediateformat
{
    class PropertiesIterator : SubsetIterator
    {
        public PropertiesIterator(IntermediateFormat inter, long offset, string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "properties")
        {
        }
    }
}
