using System;
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.collections;
using xslfo.properties;
using xslfo.traits;
using torbera.logging;
using xslfo.formattingobjects.markers;
using xslfo.xml.tags;
using torbera.exceptions;
using Object = System.Object;

namespace xslfo.xml.tags
{
    /// <summary>
    /// an AbstractBlockTag is a closer actual implementation of a Tag which represents a blockish fo element - that is an element which has a block in it, could be fo:block, fo:block-container, fo:list-item etc
    /// 
    /// so in a physical sense i.e. in the current implementation, the block is the object created by the makeBlock() method.
    /// </summary>
    abstract class AbstractBlockTag : Tag
    {
        private const short BLOCK_PROGRESSION_UNIT = 147;
        private const int FLOW_NAME = 182;

        /// <summary>
        /// make the block which we are concerned with
        /// </summary>
        protected abstract FOBlock makeBlock(XMLContext context);

        /// <summary>
        /// extending classes can put custom checking code in to ensure validity of attributes
        /// no default action is undertaken in this method
        /// </summary>
        protected virtual void checkAttributesAndConfigure(FOBlock block)
        {
        }

        /// <summary>
        /// if the block is placed directly in an fo:flow, tell the flow that it has children
        /// </summary>
        protected virtual void checkPositionInParent(XMLContext context, FOBlock block)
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
        protected void setFlowName(XMLContext context, FOBlock block)
        {
            Property flowNameProperty = context.saxloaderimpl.getAttributeGoingBackUpStack(FLOW_NAME);
            if (flowNameProperty == null)
            {
                // Thrown when no ancestor on the stack carries a flow name, that is, when the
                // block is not inside a flow or static content.
                throw new TORBERAException(block.getXMLLocation() + " fo:block error, cannot determine flow name ");
            }
            block.addProperty(FLOW_NAME, flowNameProperty);
        }

        /// <summary>
        /// try to attach this block to some parent block
        /// </summary>
        public virtual bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            ObjectWithAttributes parent = block.getParent();
            // Only a block whose direct parent is a flow or static content is marked top level;
            // deeper blocks keep the default.
            if (parent != null && (parent is FOFlow || parent is FOStaticContent))
            {
                block.setIsTopLevel(true);
            }
            // The walk goes up past ancestors that cannot hold blocks until it finds one that can,
            // and it stops at the first flow so a block is never attached above its own flow.
            while (parent != null)
            {
                if (parent is xslfo.interfaces.IContainBlocks)
                {
                    ((xslfo.interfaces.IContainBlocks)parent).add(block);
                    return true;
                }
                else if (parent is FOFlow)
                {
                    return false;
                }
                parent = parent.getParent();
            }
            return false;
        }

        public override void start(XMLContext context, GenericMap attrs)
        {
            String localName = context.getLocalName();
            // The order matters: attributes are set before the checks and before
            // updateAfterAttributesSet, and the block-progression-unit value is read only after
            // that update.
            FOBlock block = makeBlock(context);
            block.setProperties_ZOrder_Parent(attrs, context);
            checkAttributesAndConfigure(block);
            block.updateAfterAttributesSet();
            String bpu = block.get(BLOCK_PROGRESSION_UNIT).getString(block);
            if ("all".Equals(bpu) && !(block.getParent() is FOFlow))
            {
                Logger.getLogger().warning("A block level element  has " + xslfo.constants.Ids.names[BLOCK_PROGRESSION_UNIT] + "='all'.  This should only be done on blocks which are immediately children of fo:flow blocks ", (System.Exception)null);
            }
            // The block is pushed before checkPositionInParent and the attach step, so the
            // flow-name lookup that follows also sees the block's own properties on the stack.
            context.push(block);
            if (block.isTextDestination())
            {
                context.pushTextDestination((xslfo.interfaces.ITextDestination)block);
            }
            checkPositionInParent(context, block);
            // A true result means the block now lives inside a parent block, and end() then leaves
            // the document add to that ancestor.
            bool weAreContainedInABlock = attachChildObjectToParent(context, block);
            if (weAreContainedInABlock)
            {
                block.setIsContainedInBlock(true);
            }
            // This lookup repeats the work of setFlowName but gives a clearer message that names
            // the element.
            Property flowNameProperty = context.saxloaderimpl.getAttributeGoingBackUpStack(FLOW_NAME);
            if (flowNameProperty == null)
            {
                if (localName == null)
                {
                    localName = "block level";
                }
                throw new TORBERAException(block.getXMLLocation() + " error with '" + localName + "' element, cannot determine flow name, is element outside of an fo:flow element?");
            }
            block.addProperty(FLOW_NAME, flowNameProperty);
        }

        protected virtual void preEnd(XMLContext context, FOBlock block)
        {
        }

        public override void end(XMLContext context)
        {
            // preEnd runs while the block is still on top of the stack, before any document add or
            // pop.
            this.preEnd(context, (FOBlock)context.peek());
            FOBlock block = (FOBlock)context.peek();
            //[2007-07-31 Mon 14:06] only add this block to the document if we are not inside a static-content
            FOStaticContent sc = (FOStaticContent)context.saxloaderimpl.getGoingBackUpStack(typeof(FOStaticContent));
            // Blocks inside static content are never added to the document here.
            if (sc == null)
            {
                if (!block.isContainedInBlock())
                {
                    context.document.add(context, block);
                }
                else
                {
                    context.blockCounter++;
                    // so we are saying: every 100 blocks, starting at 50, e.g. 50, 150, 250, 350, 
                    // find the top most parent block (the one directly under the fo:flow), and if it is
                    // an fo:block, fo:block-container (or something which implements xslfo.interfaces.Estimateable)
                    // whose estimated depth is big enough, add it to the document already
                    if (context.blockCounter % 100 == 50)
                    {
                        ObjectWithAttributes topBlock = block.getParent();
                        // The loop climbs until the node whose parent is a flow, or runs out to
                        // null if no flow is an ancestor.
                        while (topBlock != null && !(topBlock.getParent() is FOFlow))
                        {
                            topBlock = topBlock.getParent();
                        }
                        if (topBlock != null && topBlock is xslfo.interfaces.Estimateable && topBlock is FOBlock)
                        {
                            xslfo.interfaces.Estimateable estimateable = (xslfo.interfaces.Estimateable)topBlock;
                            int estimatedDepth = estimateable.getEstimatedDepth();
                            if (estimateable is FOBlock)
                            {
                                FOBlock incompleteBlock = (FOBlock)estimateable;
                                // The top block is marked incomplete even when it is not added
                                // yet, because it is still open and more children may follow.
                                incompleteBlock.setIsIncomplete(true);
                            }
                            // The threshold is compared in thousandths of a point, so a setting of
                            // 500 pts means an estimated depth above 500000.
                            if (estimatedDepth > UA2.EstimatedDepthBeforeRenderingPts * 1000)
                            {
                                context.document.add(context, (FOBlock)topBlock);
                            }
                        }
                    }
                }
            }
            // The pop comes after the document add, and the text destination is released only for
            // blocks that pushed one in start().
            context.pop();
            if (block.isTextDestination())
            {
                context.popTextDestination();
            }
        }
    }
}
