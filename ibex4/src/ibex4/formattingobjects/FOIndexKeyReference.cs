/*
 * A block-level node for an index key reference that holds an optional page-number prefix and
 * suffix as child nodes. The builder setters attach each child by making this node its parent, and
 * empty() and the getters read the same two fields. Clone rebuilds the copy's prefix and suffix
 * from clones of this node's children, so the copy owns its own children rather than sharing
 * parents with the original.
 */
using System;
using ibex4.renderer;
using ibex4.collections;
using ibex4.layout;

namespace ibex4.formattingobjects
{
	internal class FOIndexKeyReference : BlockLevelNode
	{
		#region Members

		private FOIndexPageNumberSuffix _suffix;
		private FOIndexPageNumberPrefix _prefix;

		#endregion Members

		public FOIndexKeyReference(RenderingContext rc) : base(rc)
		{
		}

        #region Builder Methods

		/// <summary>
		/// Accepts null, which clears the prefix without touching any parent link; a non-null child
		/// is reparented first so it points at this node before being stored.
		/// </summary>
		public void setPrefix(FOIndexPageNumberPrefix child)
		{
			if (child != null)
			{
				child.setParent(this);
			}
            _prefix = child;
		}

		/// <summary>
		/// Mirrors setPrefix: null clears the suffix, otherwise the child is reparented to this
		/// node and then stored.
		/// </summary>
		public void setSuffix(FOIndexPageNumberSuffix child)
		{
			if (child != null)
			{
				child.setParent(this);
			}
            _suffix = child;
		}

        #endregion Builder Methods

        #region StuffRedundant
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
             throw new Exception("The method or operation is not implemented.");
        }
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
             throw new Exception("The method or operation is not implemented.");
        }
        #endregion StuffRedundant

		/// <summary>
		/// Counts as empty only when neither prefix nor suffix is set.
		/// </summary>
		public override bool empty()
		{
			return _prefix == null  && _suffix == null;
		}

		public FOIndexPageNumberSuffix getSuffix()
		{
			return _suffix;
		}

		public FOIndexPageNumberPrefix getPrefix()
		{
			return _prefix;
		}

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
        {
            return null;
        }

        /// <summary>
        /// Goes through setPrefix and setSuffix rather than assigning fields, so each cloned child
        /// gets the new block, not this one, as its parent.
        /// </summary>
        public override Object Clone() 
        {
            FOIndexKeyReference newblock = (FOIndexKeyReference) base.Clone();
            if (_prefix != null)
            {
                FOIndexPageNumberPrefix child = (FOIndexPageNumberPrefix) _prefix.Clone();
                newblock.setPrefix(child);            
            }
            if (_suffix != null) {
                FOIndexPageNumberSuffix child = (FOIndexPageNumberSuffix) _suffix.Clone();
                newblock.setSuffix(child);            
            }
            return newblock;
        }   
	}
}
