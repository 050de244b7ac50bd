/*
 * Defines a block that also counts as a reference area; createObjectOfSameClass makes a new
 * instance of this class, not a plain FOBlock.
 */
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class BlockLevelAspect : FOBlock, AReferenceArea
    {
        public BlockLevelAspect(RenderingContext rc)
            : base(rc)
        {
        }

        public override FOBlock createObjectOfSameClass(RenderingContext rc)
        {
            return new BlockLevelAspect(rc);
        }
    }
}
