using System;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.utils;
using ibex4.properties;
using ibex4.logical;
using ibex4.interfaces;

using ibex4.collections;
using ibex4.exceptions;

using ibex4.layout;

namespace ibex4.layout
{
	/// <summary>
	/// Carries the vertical-space state between consecutive blocks. It holds the resolved space
	/// before the current block, the pending space-after request and the suppression flags for the
	/// tops of pages and columns.
	/// </summary>
	class Spacing : System.ICloneable
	{
        private const short SpanPropertyCode = 141;

        private bool _parent_of_current_blk_is_reference_area;
        private bool _current_blk_is_first_child_of_its_parent;
        private int _resolve_space;
        public int requestedSpaceAfter;
        public int requestedSpaceAfterPrecedence;
        public bool requestedSpaceAfterForced;
        public bool requestedSpaceAfterRetain;
        public bool requestedSpacePropertiesWereSpecified;
        public int spaceBeforeParent;
        public bool _next_child_will_be_in_suppressed_chain;
        public bool _in_suppressed_chain;

        /// <summary>
        /// A new instance always starts as if the next block were the first child of its parent.
        /// </summary>
        public Spacing(bool parent_is_ref_area)
        {
            _parent_of_current_blk_is_reference_area = parent_is_ref_area;
            _current_blk_is_first_child_of_its_parent = true;
        }

        /// <summary>
        /// A shallow copy is enough because every field is a value type.
        /// </summary>
        public object Clone()
        {
            Spacing clone = null;
            clone = (Spacing)this.MemberwiseClone();
            return clone;
        }

		/// <summary>
		/// Both steps below must run before the absorb methods. The space-after fields are
		/// overwritten by the second step, so resolving first uses the previous block's
		/// space-after.
		/// </summary>
		public void update(BlockOrInlineLevelNode prev, BlockOrInlineLevelNode current_block, bool current_is_first_child )
        {
            _current_blk_is_first_child_of_its_parent = current_is_first_child;

			// required before absorbspaceafterfromlastchild and friends
			// resolve a potential conflict between the space after the prev block and the space before the current block
            updateSpaceBeforeCurrentBlock(prev, current_block);

			// required before absorbspaceafterfromlastchild and friends
			// store our current space after attributes, so later blocks can just access them
			updateSpaceAfterCurrentBlock(current_block);
		}

        /// <summary>
        /// Sets the resolved space before the current block. With a previous sibling, that
        /// sibling's space-after is merged in. Without one, the space may be discarded at the top
        /// of a page or column, or reduced by what the parent already placed.
        /// </summary>
        public void updateSpaceBeforeCurrentBlock(BlockOrInlineLevelNode prev, BlockOrInlineLevelNode current)
        {
            SpaceSpecifier space_before = new SpaceSpecifier();
            space_before.populateFromSpaceBefore(current);

            if (prev != null)
            {
                resolve(space_before);
                return;
            }
            else if (_current_blk_is_first_child_of_its_parent)
            {
                // suppression of the before space only occurs at the start of a reference-area
                // i.e. at the top of a new page OR at the top of a new column

                if ((_parent_of_current_blk_is_reference_area || _in_suppressed_chain))
                {
                    if (current != null)
                    {
                        ObjectWithAttributes parent = current.getParent();
                        if (parent != null)
                        {
                            // A flow is skipped so that its own parent is the one tested for being
                            // a reference area.
                            if (parent is FOFlow)
                            {
                                parent = parent.getParent();
                            }

                            // check if we're at the top of a new page/column
                            if (parent is AReferenceArea)
                            {
                                if (space_before.getDiscardAtTopOfReferenceArea())
                                {
                                    // The space is discarded at the top of the reference area. The
                                    // chain flag lets the first child of this block be discarded
                                    // too.
                                    this._resolve_space = 0;
                                    // force the next child to also be in the same suppressed chain
                                    this._next_child_will_be_in_suppressed_chain = true;
                                    return;
                                }
                                else
                                {
                                    // we must have absorbed lost diffs before, so
                                    // we're no longer suppressing space any more
                                    this._next_child_will_be_in_suppressed_chain = false;

                                    // we also have to stop a suppressed chain
                                    this._in_suppressed_chain = false;
                                }
                            }
                            else if (this._in_suppressed_chain)
                            {
                                // we're no longer in a reference area, but we're still in a suppressed chain
                                // because we're sitting at the top of a block-level parent, which has just been fenced at the top
                                // (resulting into zero space before in this block)

                                // check to see if this block has discard at the top of the ref area
                                // - if it does, then carry on suppressing
                                // - if it doesn't, stop suppressing
                                if (space_before.getDiscardAtTopOfReferenceArea())
                                {
                                    // The chain carries on for this block only. The next-child
                                    // flag is left as it is because we are inside a block, not at
                                    // the top of a reference area.
                                    this._resolve_space = 0;
                                    // DON'T force the next child to also be in the same suppressed chain
                                    // because we're still inside a block, not in a reference area
                                    return;
                                }
                                else
                                {
                                    // stop suppressing now we've reached a block with merging space before
                                    this._next_child_will_be_in_suppressed_chain = false;
                                    this._in_suppressed_chain = false;
                                }
                            }
                        }
                    }

                }
            }

            // Not suppressed: the space is what the block asks for minus what the parent already
            // placed above it. Example: space-before 12000 under a parent that placed 8000 leaves
            // 4000 here.
            this._resolve_space = space_before.getRange().getOptimum() - this.spaceBeforeParent;

            // we must have dipped into lost margin, so the rendered area is bigger than the ... area

            if (this._resolve_space < 0)
            {
                // A negative result at the top of a reference area is kept as it is, not clamped.
                // Elsewhere it is clamped to zero below.
                if (this._current_blk_is_first_child_of_its_parent && this._parent_of_current_blk_is_reference_area)
                {
                    // can't do much pare from fix the block-level-root class, which would be a massive task
                    // so do nothing. This will result in an error later though, so no problem

                    // We have got to block-level-root, and it has failed already.
                    // do nothing, because previously we were just blowing off the extra space, and
                    // that resulted in MALFORMED pdf (read - broken pdf)

                    // 'safer' to just do magnitude of the difference.

                    // No, better to let it go through broken, so that the user can fix their
                    // XSL layout, which was broken in the first place.
                    return;
                }

                this._resolve_space = 0;
            }
        }


        /// <summary>
        /// Records this block's space-after so the next sibling, or the parent, can merge with it
        /// later.
        /// </summary>
        public void updateSpaceAfterCurrentBlock(BlockOrInlineLevelNode current_block)
        {
            SpaceSpecifier space_after = new SpaceSpecifier();
            space_after.populateFromSpaceAfter(current_block);

            // A space-after is kept at the bottom of a reference area only when it is not marked
            // discard.
            this.requestedSpaceAfterRetain = !space_after.getDiscardAtTopOfReferenceArea();
            this.requestedSpaceAfter = space_after.getRange().getOptimum();
            this.requestedSpaceAfterPrecedence = space_after.getPrecedenceValue();
            this.requestedSpaceAfterForced = space_after.getIsForced();
            this.requestedSpacePropertiesWereSpecified = space_after.space_attributes_exist;
        }

		/// <summary>
		/// Merges the previous space-after with this space-before, in order of strength. Two forced
		/// values are added together. A single forced value wins. Otherwise the higher precedence
		/// wins.
		/// </summary>
		private void resolve(SpaceSpecifier spaceBefore)
		{
			if (requestedSpaceAfterForced && spaceBefore.getIsForced() )
			{
				// Example: forced 6000 after plus forced 4000 before gives 10000.
				this._resolve_space = this.requestedSpaceAfter + spaceBefore.getRange().getOptimum();
			}
			else if (requestedSpaceAfterForced)
			{
				this._resolve_space = this.requestedSpaceAfter;
			}
			else if (spaceBefore.getIsForced())
			{
				this._resolve_space = spaceBefore.getRange().getOptimum();
			}

			// in the cases above, there's a greater precedence
			// in the 2 cases below, there's a lower precedence

			else if (this.requestedSpaceAfterPrecedence > spaceBefore.getPrecedenceValue())
			{
				this._resolve_space = this.requestedSpaceAfter;
			}
			else if (this.requestedSpaceAfterPrecedence < spaceBefore.getPrecedenceValue())
			{
				this._resolve_space = spaceBefore.getRange().getOptimum();
			}
			else
			{
                // ok, they're the same
                // as such, resolve them to the max of each other
                // UNLESS the attribute was never actually specified
                // by the author, in which case we KNOW that
                // the present from UA value will be zero, and
                // hence we should favour the one where the author
                // did specify it (even if it is zero too).

                // from here
                // - let sb = space_before present value
                // - let ss = space_after present value
                // - we know that ss and sb both have the same precedence here (from ifs above)
                // - the WHOLE POINT OF specifier is that it does not default unspecified
                //   values to zero like a BP would. This way we can tell them apart.
                int final_space = spaceBefore.getRange().getOptimum();

                // Both sides have equal precedence here. The specified flags tell an absent value
                // apart from an explicit zero.
                if (this.requestedSpacePropertiesWereSpecified && spaceBefore.space_attributes_exist)
                {
                    // ok. Both were explicitly specified, and have the same precedence
                    // so use the max
                    this._resolve_space = System.Math.Max(this.requestedSpaceAfter, final_space);
                }
                else if (this.requestedSpacePropertiesWereSpecified)
                {
                    // this one was specified, but not the other one.. so use this one, which must be bigger than the one which wasn't specified (infered value)
                    this._resolve_space = this.requestedSpaceAfter;
                }
                else 
                {
                    // this one was NOT specified, and we know they have the same precedence, so the other must have been specified - so use the other one.
                    this._resolve_space = final_space;
                }
				// This line overwrites every branch above, so the result is always the larger of
				// the two optimums.
				this._resolve_space = System.Math.Max(this.requestedSpaceAfter, final_space);

                if (this._resolve_space < 0)
                {
                    if (this._current_blk_is_first_child_of_its_parent && this._parent_of_current_blk_is_reference_area)
                    {
                        // can't do much pare from fix the block-level-root class, which would be a massive task
                        // so do nothing. This will result in an error later though, so no problem

                        // We have got to block-level-root, and it has failed already.
                        // do nothing, because previously we were just blowing off the extra space, and
                        // that resulted in MALFORMED pdf (read - broken pdf)

                        // 'safer' to just do magnitude of the difference.

                        // No, better to let it go through broken, so that the user can fix their
                        // XSL layout, which was broken in the first place.
                        return;
                    }

                    this._resolve_space = 0;
                }
            }
		}

        /// <summary>
        /// should we 'fence off' space before our first child?
        /// </summary>
        ///
		public Spacing spawnChild(BlockOrInlineLevelNode block)
		{
            // The child's parent is a reference area only when the block itself is one.
            Spacing new_spacing = new Spacing(block is AReferenceArea);
            new_spacing._current_blk_is_first_child_of_its_parent = true;

            // Suppression passes down only to a first child. The flag is then cleared so that
            // later siblings are not suppressed.
            if (this._current_blk_is_first_child_of_its_parent)
            {
                new_spacing._in_suppressed_chain = _next_child_will_be_in_suppressed_chain;
                new_spacing._next_child_will_be_in_suppressed_chain = _next_child_will_be_in_suppressed_chain;
            }

            _next_child_will_be_in_suppressed_chain = false;


			// A block fenced at the top lets none of its own space before reach the first child.
			// Otherwise the child is told how much was already placed, so the child does not add
			// it twice.
			if (block != null && block.getIsFencedAtTop())
			{
				new_spacing.spaceBeforeParent = 0;
			}
			else
			{
				new_spacing.spaceBeforeParent = this._resolve_space;
			}

            // we're plonked at the beginning of a (or any) block, so we
            // don't know yet what the 'next' block will be, hence
            // we don't want to recurse down in to calculating its space before VS
            // our div's 'space after'

			return new_spacing;
		}

		/// <summary>
		/// Lifts a last child's space-after request into this one, using the same forced and
		/// precedence order as resolve. Two forced values add together, and equal precedence takes
		/// the larger value.
		/// </summary>
		public void mergeSpaceAfterFromLastChild(Spacing spacing_child)
		{
            if (this.requestedSpaceAfterForced && spacing_child.requestedSpaceAfterForced )
            {
                this.requestedSpaceAfter += spacing_child.requestedSpaceAfter;
            }
            else if (this.requestedSpaceAfterForced )
            {
                // this takes the higher precedence, which is already set
                // so don't merge with the child
            }
            else if (spacing_child.requestedSpaceAfterForced)
            {
                // use the child's values as this is now more forced than the parents
                this.requestedSpaceAfter = spacing_child.requestedSpaceAfter;
                this.requestedSpaceAfterForced = true;
            }
            else if (this.requestedSpaceAfterPrecedence > spacing_child.requestedSpaceAfterPrecedence)
			{
				// don't merge as we know other one has more precedence
			}
			else if (this.requestedSpaceAfterPrecedence < spacing_child.requestedSpaceAfterPrecedence)
			{
				// merge as we know this one has less precedence
                this.requestedSpaceAfter = spacing_child.requestedSpaceAfter;

                // important - because after this point we will need to absorb.
                this.requestedSpaceAfterPrecedence = spacing_child.requestedSpaceAfterPrecedence;
            }
			else 
			{
				// equal precedence
				// take the max
				this.requestedSpaceAfter = System.Math.Max(this.requestedSpaceAfter, spacing_child.requestedSpaceAfter);
			}
		}


        /// <summary>
        /// Meant to be a single function for updating block.space_after from two spacing childs space after requests.
        /// </summary>
        ///
		public void absorbSpaceAfterFromLastChild(ibex4.renderer.RenderingContext rc, Spacing spacing_child, BlockLevelNode block)
        {
            // block.space_after is the block currently formatting whose
            // space after we want to set

            // spacing_child marks the space after of the last child element
            // inside block, so we need to update block.space_after if that
            // space-after is bigger than the block.space_after, and then
            // update spacing_child.requestedSpaceAfter to zero
            block.space_after = 0;

            // Zero or negative requests are ignored.
            if (spacing_child.requestedSpaceAfter > 0)
            {
                // if our last child is fenced off, then we need to force absorb its space after for it
                if (block != null && block.getIsFencedAtBottom())
                {
                    bool allow_the_set = true;

                    // if we're an RA, DON'T set our space after on the last child - that doesn't make sense, and doesn't
                    // save space. It just uses up an extra page - if we have the option of just making the RA shorter, which
                    // we do - we just don't do it!

                    if ((block as AReferenceArea) != null &&  spacing_child.requestedSpaceAfterRetain == false)
                    {
                        allow_the_set = false;
                    }

                    if (allow_the_set)
                    {
                        block.setSpaceAfterOnLastChild(rc, spacing_child.requestedSpaceAfter);
                    }
                    // Once the space is placed on the child, the request is cleared so the space
                    // is not counted twice.
                    spacing_child.requestedSpaceAfter = 0;
                }
                else
                {
                    this.mergeSpaceAfterFromLastChild(spacing_child);
                }
            }
        }

        /// <summary>
        /// This overload of the function is used by column_balancing.
        /// It only absorbs into one block, the one with the largest space after
        /// </summary>
        ///
		public void absorbSpaceAfterFromLastChild(ibex4.renderer.RenderingContext rc, Spacing childSpacing1, Spacing childSpacing2, BlockLevelNode block1, BlockLevelNode block2)
        {
            // block1 and block2 are the blocks currently formatting whose
            // space after we want to set

            // childSpacing1 and childSpacing2 are the last child of block1 and block2
            // respectively. 
            // The one with the larger space after is used; if its block is fenced off at the bottom,
            // the space is set on its last child and the request is then set to zero.

            if (childSpacing1.requestedSpaceAfter <= 0 && childSpacing2.requestedSpaceAfter <= 0)
            {
                return;
            }

            Spacing last_sp = null;
            BlockLevelNode bl = null;

            // assign last_sp to the spacing with the largest space after set and also assign the bl

            if (childSpacing1.requestedSpaceAfter > childSpacing2.requestedSpaceAfter)
            {
                last_sp = childSpacing1;
                bl = block1;
            }
            else
            {
                last_sp = childSpacing2;
                bl = block2;
            }

            if (bl != null && bl.getIsFencedAtBottom())
            {
                bl.setSpaceAfterOnLastChild(rc, last_sp.requestedSpaceAfter);
                // if we've set space-after on the last child, we don't need it any more

                last_sp.requestedSpaceAfter = 0;
            }
            else
            {
                mergeSpaceAfterFromLastChild(last_sp);
            }
        }

		/// <summary>
		/// Compares the span property text of two blocks. It returns false when either block is
		/// null.
		/// </summary>
		private bool spanValuesAreDifferent(BlockOrInlineLevelNode prevBlock, BlockOrInlineLevelNode block)
		{
			bool returnvalue = false;

            if (prevBlock != null && block != null)
            {
                string prevValue = prevBlock.get(SpanPropertyCode).getString(prevBlock);
                string newValue = block.get(SpanPropertyCode).getString(block);

                if (!prevValue.Equals(newValue))
                {
                    returnvalue = true;
                }
            }

			return returnvalue;
		}

		/// <summary>
		/// Two span areas differ only when one spans all columns and the other does not. It returns
		/// false when either is null.
		/// </summary>
		private bool spanValuesAreDifferent(ibex4.regions.SpanReferenceArea prevBlock, ibex4.regions.SpanReferenceArea block)
        {
			bool returnvalue = false;

			if (prevBlock != null && block != null)
			{
				if (prevBlock.getIsAllColumns() != block.getIsAllColumns()) 
				{
					returnvalue = true;
				}
			}

			return returnvalue;
		}

        public int getResolvedSpace() { return this._resolve_space; }
    }//end class Spacing

} // end namespace
