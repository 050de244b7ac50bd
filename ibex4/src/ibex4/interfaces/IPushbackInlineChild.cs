/*
 * Appends an inline-level child node after the parent's existing children.
 */
using ibex4.formattingobjects.inline;

namespace ibex4.interfaces {
    interface IPushbackInlineChild {
        void push_back(InlineLevelNode node);
    }
}
