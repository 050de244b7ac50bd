using ibex4.formattingobjects.inline;
using ibex4.constants;
using ibex4.logical;

namespace ibex4.interfaces {
    /// <summary>
    /// Top level class for organizing inline text.
    /// (FlowObject can only have block level children.)
    /// </summary>
    interface ITextDestination {
        /// <summary>
        /// The treatment and collapse getters decide how whitespace and linefeeds are handled in
        /// the text pushed here.
        /// </summary>
        void push_back(ibex4.formattingobjects.inline.InlineLevelNode node);
        ObjectWithAttributes getLastChild();
        ibex4.constants.eWhitespaceTreatment getWhitespaceTreatment();
        ibex4.constants.eLinefeedTreatment getLinefeedTreatment();
        ibex4.constants.eWhitespaceCollapse getWhitespaceCollapse();
        bool getEndsWithInlineElementsWhichWillMakeAnInline();
    }
}
