/*
 * Bounds an IFIterator to one element subtree: iteration ends at an end element whose name and
 * namespace match the configured halting element. The three-argument constructor sets no halting
 * name, so such an iterator stops only at document end or after setFinished(true).
 */
using System;
using ibex4.logging;

namespace ibex4.intermediateformat
{
    class SubsetIterator : IFIterator
    {
        public SubsetIterator(IntermediateFormat inter, long offset, string temp_file_name,
                               halting_namespace_enum halting_namespace, string halting_element_name) : base(inter, offset, temp_file_name)
        {
            _halt_on_element_name = halting_element_name;
            _halting_namespace = halting_namespace;
        }

        public SubsetIterator(IntermediateFormat inter, long offset,
                                  string temp_file_name) : base(inter, offset, temp_file_name)
        {
        }

        /// <summary>
        /// The name test is exact and case-sensitive. The namespace test asks the owning
        /// IntermediateFormat whether the URI counts as FO or as ibex, according to the configured
        /// halting namespace.
        /// </summary>
        protected override bool endOfIterator(IntermediateFormat inter, string namespace_uri, string element_name)
        {
            if (_halt_on_element_name != null && _halt_on_element_name.Equals(element_name))
            {
                if (_halting_namespace == halting_namespace_enum.fo && inter.getIsFONamespace(namespace_uri))
                {
                    return true;
                }
                else if (_halting_namespace == halting_namespace_enum.ibex && inter.getIsIbexNamespace(namespace_uri))
                {
                    return true;
                }
            }
            return false;
        }

        private string _halt_on_element_name;
        private halting_namespace_enum _halting_namespace;
    }
}
