namespace ibex4.formattingobjects
{
    using ibex4.collections;
    using ibex4.renderer;

    internal abstract class ChangeBar : BlockLevelNode
    {
        public ChangeBar(RenderingContext rc) : base(rc)
        {
        }

        public override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return null;
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
        }
    }
}
