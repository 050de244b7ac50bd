using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Stops at the end of the ibex script element, the name the header processor uses.
    /// </summary>
    class JavascriptIterator : SubsetIterator
    {
        public JavascriptIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "script")
        {
        }
    }
}
