/*
 * Iterates intermediate-format nodes from an offset, stopping when a page-sequence element in the
 * FO namespace closes.
 */
using System;

namespace ibex4.intermediateformat
{
    class PageSequenceContentIterator : SubsetIterator
    {
        public PageSequenceContentIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "page-sequence")
        {
        }
    }
}
