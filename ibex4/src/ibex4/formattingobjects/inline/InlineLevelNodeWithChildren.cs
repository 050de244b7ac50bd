/*
 * Base for inline nodes that own an ordered list of child nodes. It gives read access to the
 * children, a few structural edits and a visitor traversal over them. Cloning copies the list and
 * sets each copied child's parent to the clone.
 */
using System;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    internal abstract class InlineLevelNodeWithChildren : InlineLevelNode, IInlineLevelNodeWithChildren
    {		
        protected GListBase<BlockOrInlineLevelNode> _children = new GListBase<BlockOrInlineLevelNode>();

        public InlineLevelNodeWithChildren(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// Gives the copy its own clone of the child list and sets the parent of every child in it
        /// to the copy.
        /// </summary>
        public override Object Clone()
        {
            InlineLevelNodeWithChildren item = (InlineLevelNodeWithChildren)base.Clone();
            if (_children != null)
            {
                item._children = (GListBase<BlockOrInlineLevelNode>)_children.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(item, item._children);
            }
            return item;
        }

        /// <summary>
        /// Returns the live list behind a read-only interface rather than a copy;
        /// getCopyOfChildList returns an independent list.
        /// </summary>
        public IReadOnlyList getChildren()
        {
            return _children;				
        }

        /// <summary>
        /// Returns null for an empty list instead of calling last() on it.
        /// </summary>
        public ObjectWithAttributes getLastChild()
        {				
            if (GenericList.empty(_children))
            {
                return null;
            }
            else
            {
                return _children.last();
            }			
        }

        public int getCountOfChildren()
        {
            return GenericList.size(_children); 
        }

        public ObjectWithAttributes getFirstChild()
        {				
            if (GenericList.empty(_children))
            {
                return null;
            }
            else
            {
                return _children.first();
            }			
        }

        public override bool empty()
        {		
            return GenericList.empty(_children); 
        }

        public void remove_last()
        {
            if (_children != null)
            {
                _children.remove_last();
            }
        }

        public GListBase<BlockOrInlineLevelNode> getCopyOfChildList()
        {
            GListBase<BlockOrInlineLevelNode> r = new GListBase<BlockOrInlineLevelNode>();
            if (_children != null)
            {
                r.add_range(_children);
            }
            return r;
        }

        public void insert_after(BlockOrInlineLevelNode existing, BlockOrInlineLevelNode newone)
        {
            if (_children != null)
            {
                _children.insert_after(existing, newone);
            }
        }

        /// <summary>
        /// Pushes this node and visits it, then walks the children only if the visitor has not
        /// signalled it is finished. Pop always runs, so push and pop stay paired.
        /// </summary>
        public override void accept(ibex4.interfaces.IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);

            if (!visitor.getFinished() && !GenericList.empty(_children))
            {
                _children.accept(visitor);
            }
            visitor.pop();
        }
    }
}
