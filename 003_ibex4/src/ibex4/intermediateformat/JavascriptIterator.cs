using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Halts on an ibex "javascript" element, while the header processor uses "script".
    /// </summary>
    class JavascriptIterator : SubsetIterator
    {
        public JavascriptIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "javascript")
        {
        }
    }
}
