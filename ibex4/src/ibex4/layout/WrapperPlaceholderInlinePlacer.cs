/*
 * Inline placer bound to the wrapper_placeholder_inline behaviour, with no overrides; its
 * placement logic comes entirely from AbstractInlinePlacer.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.visitors;
using ibex4.properties;
using ibex4.utils.columnwidthcalcs;
using ibex4.constants;

namespace ibex4.layout
{
    internal class WrapperPlaceholderInlinePlacer : AbstractInlinePlacer
    {

        public WrapperPlaceholderInlinePlacer() : base(Behaviours.wrapper_placeholder_inline)
        {
        }
    }

}
