/*
 * Formatting object for an index page citation list. It is a block that cannot hold inline
 * children, and it stores optional list and range separators. When either separator is null,
 * IndexHelper writes its own default: a comma followed by a space between citations, and a hyphen
 * inside a range.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexPageCitationList : FOBlock
    {
        private FOIndexPageCitationListSeparator _list_seprator;
        private FOIndexPageCitationRangeSeparator _range_separator;

        public FOIndexPageCitationList(RenderingContext rc)
                : base(rc)
        {
        }

        /// <summary>
        /// Returns a fresh, empty instance. The separators set on this object are not carried over.
        /// </summary>
        public override FOBlock createObjectOfSameClass(RenderingContext rc)
        {
            return new FOIndexPageCitationList(rc);
        }

        public override bool getCanContainInlineLevelChildren()
        {
            return false;
        }

        public void setIndexPageCitationListSeparator(FOIndexPageCitationListSeparator separator)
        {
            _list_seprator = separator;
        }

        public void setIndexPageCitationRangeSeparator(FOIndexPageCitationRangeSeparator separator)
        {
            _range_separator = separator;
        }

        public FOIndexPageCitationListSeparator getListSeparator()
        {
            return _list_seprator;
        }

        public FOIndexPageCitationRangeSeparator getRangeSeparator()
        {
            return _range_separator;
        }
    }
}
