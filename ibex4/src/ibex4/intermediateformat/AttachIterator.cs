/*
 * Iterates intermediate-format nodes from an offset, stopping when an attachments element in the
 * ibex namespace closes.
 */
using System;

namespace ibex4.intermediateformat
{
    class AttachIterator : SubsetIterator
    {
        public AttachIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "attachments")
        {
        }
    }
}
