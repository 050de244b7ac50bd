/*
 * Attaches a block-level node to the nearest ancestor that can hold block-level children, casting
 * that ancestor to IContainBlocks and adding the node. The upward search stops when it reaches an
 * FOFlow. If no container was found and the node's direct parent is flow or static content, the
 * block goes to the region returned by the XML context as an unpositioned normal block.
 */
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.xml.tags;

internal abstract class TagForElementsWhichCanBeBlockOrInline : Tag
{
    public virtual void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
    {
        ObjectWithAttributes currentParent;
        for (currentParent = block.getParent();
             currentParent != null;
             currentParent = currentParent.getParent())
        {
            if (currentParent.getCanContainBlockLevelChildren())
            {
                ((IContainBlocks)currentParent).add(block);
                return;
            }

            if (currentParent is FOFlow)
            {
                //don't attach like a normal block here.
                break;
            }
        }

        // If the region is null, or the direct parent is some other type, this method leaves the
        // block unattached.
        ObjectWithAttributes parent2 = block.getParent();
        if (parent2 is AbstractFlowOrStaticContent)
        {
            ibex4.regions.FORegion region = context.getContainingRegion();
            if (region != null)
            {
                region.addUnpositionedNormalBlock(block);
            }
        }
    }
}
