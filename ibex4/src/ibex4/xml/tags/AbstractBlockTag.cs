using System;
using ibex4.utils;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.collections;
using ibex4.properties;
using ibex4.logging;
using ibex4.xml.tags;
using ibex4.exceptions;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    /// <summary>
    /// an AbstractBlockTag is a closer actual implementation of a Tag which represents a blockish fo element - that is an element which has a block in it, could be fo:block, fo:block-container, fo:list-item etc
    /// 
    /// so in a physical sense i.e. in the current implementation, the block is the object created by the makeBlock() method.
    /// </summary>
    abstract class AbstractBlockTag : Tag
    {
        private const short BLOCK_PROGRESSION_UNIT = Ids.SPAN;
        private const short FLOW_NAME = Ids.FLOW_NAME;

        /// <summary>
        /// make the block which we are concerned with
        /// </summary>
        protected abstract BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, GenericMap attrs);

        /// <summary>
        /// extending classes can put custom checking code in to ensure validity of attributes
        /// no default action is undertaken in this method
        /// </summary>
        protected virtual void checkAttributesAndConfigure(BlockLevelNode block)
        {
        }

        /// <summary>
        /// if the block is placed directly in an fo:flow, tell the flow that it has children
        /// </summary>
        protected virtual void checkPositionInParent(XMLContext context, BlockLevelNode block)
        {
            if (block == null)
            {
                return;
            }
            if (block.getParent() is FOFlow)
            {
                ((FOFlow)block.getParent()).setChildrenFound(true);
            }
        }

        /// <summary>
        /// copy flow name to the child block from the flow/static content 
        /// </summary>
        protected void setFlowName(XMLContext context, BlockLevelNode block)
        {
            Property flowNameProperty = context.getAttributeGoingBackUpStack(FLOW_NAME);
            if (flowNameProperty == null)
            {
                // Thrown when no ancestor on the stack carries a flow name, that is, when the
                // block is not inside a flow or static content.
                throw new IbexException(block.getXMLLocation() + " fo:block error, cannot determine flow name ");
            }
            block.addProperty(FLOW_NAME, flowNameProperty);
        }

        /// <summary>
        /// try to attach this block to some parent block
        /// </summary>
        public virtual void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
        {
            ObjectWithAttributes parent = block.getParent();
            // A block whose direct parent is a flow or static content is top level: it is handed
            // to the containing region, which lays it out.
            if (parent is AbstractFlowOrStaticContent)
            {
                ibex4.regions.FORegion region = context.getContainingRegion();
                if (region != null)
                {
                    region.addUnpositionedNormalBlock(block);
                }
            }
            // The walk goes up past ancestors that cannot hold blocks until it finds one that can,
            // and it stops at the first flow so a block is never attached above its own flow.
            while (parent != null)
            {
                if (parent is ibex4.interfaces.IContainBlocks)
                {
                    ((ibex4.interfaces.IContainBlocks)parent).add(block);
                    return;
                }
                else if (parent is FOFlow)
                {
                    return;
                }
                parent = parent.getParent();
            }
        }

        public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
        {
            String localName = context.getLocalName();
            // The order matters: attributes are set before the checks and before
            // updateAfterAttributesSet, and the block-progression-unit value is read only after
            // that update.
            BlockLevelNode block = makeBlock(rc, context, attrs);
            block.setProperties_ZOrder_Parent(attrs, context, true);
            checkAttributesAndConfigure(block);
            block.updateAfterAttributesSet();
            String bpu = block.get(BLOCK_PROGRESSION_UNIT).getString(block);
            if ("all".Equals(bpu) && !(block.getParent() is FOFlow))
            {
                Logger.getLogger().warning("A block level element  has " + ibex4.constants.Ids.names[BLOCK_PROGRESSION_UNIT] + "='all'.  This should only be done on blocks which are immediately children of fo:flow blocks ", null);
            }
            // The block is pushed before checkPositionInParent and the attach step, so the
            // flow-name lookup that follows also sees the block's own properties on the stack.
            context.push(block);
            checkPositionInParent(context, block);
            attachChildObjectToParent(context, block);
            // This lookup repeats the work of setFlowName but gives a clearer message that names
            // the element.
            Property flowNameProperty = context.getAttributeGoingBackUpStack(FLOW_NAME);
            if (flowNameProperty == null)
            {
                if (localName == null)
                {
                    localName = "block level";
                }
                throw new IbexException(block.getXMLLocation() + " error with '" + localName + "' element, cannot determine flow name, is element outside of an fo:flow element?");
            }
            block.addProperty(FLOW_NAME, flowNameProperty);
        }

        protected virtual void preEnd(RenderingContext rc, XMLContext context, BlockLevelNode block)
        {
        }

        public override void end(RenderingContext rc, XMLContext context)
        {
            // preEnd runs while the block is still on top of the stack, before the pop.
            this.preEnd(rc, context, (BlockLevelNode)context.peek());
            context.pop();
        }
    }
}
