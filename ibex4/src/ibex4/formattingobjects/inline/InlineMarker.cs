using System;
using ibex4.renderer;
using ibex4.collections;
using ibex4.properties.generated;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Contains borders and background-colors for a line. The start marker holds the top-left of the
	/// background image for a line and the end marker holds the bottom right part of this.
	/// The background color may be transparent in any case, this gives us a hook to adjust the width to include
	/// border widths.
	/// </summary>
	internal abstract class InlineMarker : InlineLevelNode
	{
        #region Members

        //NB 'index' is public here because we use it directly; if we use an accessor, it doesn't wish to be checked as it's modified in a loop.
        public int index; // for collected footnote utilities only. distinguishes situations
        // which have split a line and have the same owner, so we can tell which ones have been collected.
        private bool _parent_inline_is_empty_or_contains_blocks;
        /// <summary>
        /// Set once in the constructor, either forced by a subclass or from the owner's property 40
        /// or 43; calculateWidth adds a border width only when set.
        /// </summary>
        protected bool _retain_start_border;
        protected bool _retain_end_border;
		private long _parent_inline_id;
        protected FOInline _owner;
        #endregion Members

        public InlineMarker(RenderingContext rc, FOInline owner)
            : base(rc)
        {
            _owner = owner;
            if (owner != null)
            {
                _parent_inline_id = owner.getInlineId();
            }

            if (_owner != null)
            {
                // The marker takes its owner's z_index so it paints in the same layer as the
                // inline it borders.
                z_index = owner.z_index;
            }

            // These virtuals run from the base constructor, before the subclass constructor body,
            // so overrides must not depend on state that body sets.
            if (getAlwaysRetainStartBorder())
            {
                _retain_start_border = true;
            }
            else if (_owner != null && _owner.getHasProperty(40))
            {
                // Only the exact specified text "retain" in sub-property 286 keeps the start
                // border; any other value leaves it off.
                String bse = _owner.get((short)40).get(286).getSpecifiedWithUnits();
                if ("retain".Equals(bse))
                {
                    _retain_start_border = true;
                }
            }

            if (getAlwaysRetainEndBorder())
            {
                _retain_end_border = true;
            }
            else if (_owner != null && _owner.getHasProperty(43))
            {
                // Same rule for the end border, read from property 43.
                String bee = _owner.get((short)43).get(286).getSpecifiedWithUnits();
                if ("retain".Equals(bee))
                {
                    _retain_end_border = true;
                }
            }
        }

        protected virtual bool getAlwaysRetainStartBorder()
        {
            return false;
        }

        protected virtual bool getAlwaysRetainEndBorder()
        {
            return false;
        }

        public bool getRetainStartBorder()
        {
            return _retain_start_border;
        }

        public bool getRetainEndBorder()
        {
            return _retain_end_border;
        }

        /// <summary>
		/// We need this duplicated FOInline id later on to collect footnotes when we know what page we ended up on.
		/// Only we know when we split a footnote, so add this back into the start and end markers, so we can
		/// state their parent inlines
		/// </summary>
		/// <param name="id"></param>
		public void setParentInlineId(long id)
		{
			_parent_inline_id = id;
		}

		/// <summary>
		/// We need this duplicated FOInline id later on to collect footnotes when we know what page we ended up on.
		/// Only we know when we split a footnote, so add this back into the start and end markers so we can
		/// state their parent inlines
		/// </summary>
		/// <returns>id</returns>
		public long getParentInlineId()
		{
			return _parent_inline_id;
		}

		/// <summary>
		/// The inline whose borders this marker carries, or null when it has none.
		/// </summary>
		public FOInline getContainingInlineOrNull()
		{
			return _owner;
		}

		#region Visitor Pattern
		public override void accept(ibex4.interfaces.IVisitor visitor)
		{
			visitor.visit(this);
		}
		#endregion Visitor Pattern
        
		/// <summary>
		/// A marker makes marks if it has a background, any border, or a non-zero raw start or end
		/// space; otherwise it draws nothing.
		/// </summary>
		public override bool getMakesMarks()
		{
            if (getHasBackgroundColorOrImage())
			{
				return true;
			}
            if (getHasAnyBorders())
			{
				return true;
			}
            if (inline_raw_space_start != 0 || inline_raw_space_end != 0)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// We don't wish to use a whitespace attribute on the markers, and these attributes might affect how whitespace is handled if
		/// handled natively by the PDF viewer. Strip them.
		/// </summary>
        /// <returns>the current object for chaining purposes</returns>
		public InlineMarker removeSpaceStartAttributes()
		{
            // Removes properties 89, 82 and 62. Property 62 is what
            // convertInlinePaddingLeftToMarkerSpaceAfter reads, so calling this first turns that
            // conversion into a no-op.
            if (this.getHasProperty(89))
			{
                setPropertyToNull(89);
			}
            if (this.getHasProperty(82))
			{
                setPropertyToNull(82);
			}
            if (this.getHasProperty(62))
            {
                setPropertyToNull(62);
			}
            return this;
		}

        /// <returns>the current object for chaining purposes</returns>
		public InlineMarker removeSpaceEndAttributes()
		{
			// Mirror of the start version: removes 88, 83 and 63, and 63 is the source for
			// convertInlinePaddingRightToMarkerSpaceBefore.
			if (this.getHasProperty(88))
			{
                setPropertyToNull(88);
			}
			if (this.getHasProperty(83))
			{
                setPropertyToNull(83);
			}
			if (this.getHasProperty(63))
			{
                setPropertyToNull(63);
			}
            return this;
		}

		/// <summary>
		/// convert the border-start extent, padding-start, background-color, keep-with-previous
		/// etc. to space-after. This is because we retain the markers although we've deleted the words.
		/// We need the markers however to carry the spaces and background-colors etc.
		/// </summary>
        /// <returns>the current object for chaining purposes</returns>
		public InlineMarker convertInlinePaddingLeftToMarkerSpaceAfter()
		{
			if (this.getHasProperty(62))
			{
				// setProperty must run before the cast, which expects property 88 to be a
				// SpaceEndProperty with sub-property 286. Property 62 is cleared afterwards, so
				// the value then lives only in 88.
				this.setProperty((short)88, get((short)62).getSpecifiedWithUnits());
				SpaceEndProperty spaceEndProperty = (SpaceEndProperty)get((short)88);
				SpaceRetainProperty retainSpaceEndProperty = (SpaceRetainProperty)spaceEndProperty.get(286);
				retainSpaceEndProperty.set(ibex4.constants.ePropertyType.strng, "retain");
				this.setPropertyToNull(62);
			}
            return this;
		}

        /// <summary>
        /// convert the border-start extent, padding-start, background-color, keep-with-previous
        /// etc. to space-before. This is because we retain the markers although we've deleted the words.
        /// We need the markers however to carry the spaces and background-colors etc.
        /// </summary>
        /// <returns>the current object for chaining purposes</returns>
        public InlineMarker convertInlinePaddingRightToMarkerSpaceBefore()
        {
            if (this.getHasProperty(63))
            {
                // Same move from 63 into 89, with 286 set to "retain" and 63 cleared afterwards.
                this.setProperty((short)89, this.get((short)63).getSpecifiedWithUnits());
                SpaceStartProperty spaceStartProperty = (SpaceStartProperty)get((short)89);
                SpaceRetainProperty retainSpaceStartProperty = (SpaceRetainProperty) spaceStartProperty.get(286);
                retainSpaceStartProperty.set(ibex4.constants.ePropertyType.strng, "retain");
                this.setPropertyToNull(63);
            }
            return this;
        }

		#region Accessor Methods

		public void setParentInlineIsEmptyOrContainsBlocks(bool arg)
		{
			_parent_inline_is_empty_or_contains_blocks = arg;
		}
		public bool getParentInlineIsEmptyOrContainsBlocks()
		{
			return _parent_inline_is_empty_or_contains_blocks;
		}
		#endregion Accessor Methods

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
			// Only maximum_width is set, to the start border plus padding; the other fields keep
			// their AutoData defaults.
			AutoData autoData = new AutoData();
			// the border and padding have been distributed during parsing between
			// the start and end markers.
			int skip_for_padding = getBorderAndPaddingStart();
			autoData.maximum_width  = skip_for_padding;
			return autoData;
		}

	}
}
