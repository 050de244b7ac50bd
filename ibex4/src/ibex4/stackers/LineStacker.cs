/*
 * Declares the contract for placing a block's line contents, plus a separate spacing-out step that
 * can treat a line as the last one.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
    internal abstract class LineStacker
    {
        public abstract void stack(RenderingContext rc, FOBlock block, FOLine line);

        public abstract void spaceOut(RenderingContext rc, FOBlock block, FOLine line, bool treat_as_last_line);
    }
}
