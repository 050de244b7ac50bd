using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to kick off things during the 'beforePositioningChildBlocks'
    /// event.  Rather than have the processNode() superclass take care of
    /// uninteresting details, we let it call all re-positions/diverts to this class
    /// as is the ibex4/3 setup.
    /// </summary>
    internal class BeforePositioningChildBlocksVisitor : VisitorWithStack
    {

        private RenderingContext _pc;

        public BeforePositioningChildBlocksVisitor(RenderingContext pc)
        {
            _pc = pc;
        }

        public override void visit(ObjectWithAttributes target)
        {
            // Only nodes that implement the interface are acted on. All other nodes are passed
            // over.
            if (target is IBeforePostioningChildBlocks)
            {
                IBeforePostioningChildBlocks fo = (IBeforePostioningChildBlocks)target;
                fo.beforePositioningChildBlocks(_pc);
            }
        }

        public override bool getVisitFormattedElements()
        {
            return false;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }
    }
}
