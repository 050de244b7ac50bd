namespace xslfo.utils {
    using System;
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.properties;
    using xslfo.properties.compound;
    using xslfo.properties.generated;
    using xslfo.constants;

    /// <summary>
    /// This class is used to encapsulate a single set of conditionality,
    /// min/opt/max length and precedence values an XSL-FO block element.
    /// </summary>
    class SpaceSpecifier : System.ICloneable {
        /// <summary>
        /// Copied into a new range in Clone, so a clone and the original change separate
        /// ranges.
        /// </summary>
        private RangeSpecifier _range = new RangeSpecifier();

        private ObjectWithAttributes _parent;
        private int _width;
        private String _precendenceToken;
        private int _precedenceValue;
        private bool _retain;

        public SpaceSpecifier add(SpaceSpecifier rhs) {
            _range.add(rhs.getRange());
            return this;
        }

        public RangeSpecifier getRange() {
            return _range;
        }

        public int getPrecedenceValue() {
            return _precedenceValue;
        }

        public object Clone() {
            SpaceSpecifier copy = (SpaceSpecifier)MemberwiseClone();
            RangeSpecifier range = new RangeSpecifier();
            range.add(_range);
            copy.setRange(range);
            return copy;
        }

        /// <summary>
        /// A nonzero optimum value replaces the whole range with that fixed value and marks the
        /// space as retained.
        /// </summary>
        public static SpaceSpecifier fromAfter(FOBlock block) {
            SpaceSpecifier ss = new SpaceSpecifier();
            ss.populateFromSpaceAfter(block);
            ss._parent = block;
            // Read from SPACE_AFTER_OPTIMUM regardless of which property populateFromSpaceAfter
            // used.
            int maximumPropagatedSpace = block.@get((Int16)PropertyNumbers.SPACE_AFTER_OPTIMUM).getMps(block);
            if (maximumPropagatedSpace != 0) {
                ss.getRange().set(maximumPropagatedSpace);
                ss._retain = true;
            }
            return ss;
        }
        
        /// <summary>
        /// _parent is set before populating here, while fromAfter sets it after; populate does not
        /// read it.
        /// </summary>
        public static SpaceSpecifier fromBefore(FOBlock block) {
            SpaceSpecifier ss = new SpaceSpecifier();
            ss._parent = block;
            ss.populateFromSpaceBefore(block);
            int maximumPropagatedSpace = block.@get((Int16)PropertyNumbers.SPACE_BEFORE_OPTIMUM).getMps(block);
            if (maximumPropagatedSpace != 0) {
                ss._range.set(maximumPropagatedSpace);
                ss._retain = true;
            }
            // Retain the space when the containing table cell has a before border
            if (!ss._retain) {
                ObjectWithAttributes parent = block.getParent();
                if (parent is FOTableCell) {
                    FOTableCell tableCell = (FOTableCell)parent;
                    if (tableCell.traits.borderBefore.width > 0) {
                        ss._retain = true;
                    }
                }
            }
            return ss;
        }

        protected void setRange(RangeSpecifier s) {
            _range = s;
        }

        /// <summary>
        /// Populates the the space specifier from
        /// an fo:block's <em>space-before</em>
        /// or <em>space-before.optimum</em> properties.
        /// If there is no preceeding block no space before should be calculated
        /// </summary>
        /// <param name="block">the fo:block</param>
        public void populateFromSpaceBefore(FOBlock block) {
            if (block == null) {
                _range.set(0, 0, 0);
            }
            else {
                // For a split block only the leading part gets space-before; other parts return
                // and keep the zero range.
                if (block.hasBeenSplit()) {
                    if (!block.isLeadingPart()) {
                        return;
                    }
                }
                populateFromBlock(block, (Int16)PropertyNumbers.SPACE_BEFORE, (Int16)PropertyNumbers.SPACE_BEFORE_OPTIMUM);
            }
        }
        

        /// <summary>
        /// Populates the the space specifier from
        /// an fo:block's <em>space-after</em>
        /// or <em>space-after.optimum</em> properties.
        /// If there is no proceeding block no space after should be calculated
        /// </summary>
        /// <param name="block">the fo:block</param>
        public void populateFromSpaceAfter(FOBlock block) {
            if (block == null) {
                _range.set(0, 0, 0);
            }
            else {
                // Only the trailing part of a split block gets space-after.
                if (block.hasBeenSplit()) {
                    if (!block.isTrailingPart()) {
                        return;
                    }
                }
                populateFromBlock(block, (Int16)PropertyNumbers.SPACE_AFTER, (short)PropertyNumbers.SPACE_AFTER_OPTIMUM);
            }
        }

        /// <summary>
        /// Populates the space specifier from an
        /// fo:block's dimension and spacing properties
        /// </summary>
        /// <param name="block">the fo:block</param>
        /// <param name="baseId">the attribute id of the source element to
        /// take space dimensions from</param>
        /// <param name="absoluteId">the attribute id to use if the base
        /// space element is not present</param>
        public virtual void populateFromBlock(FOBlock block, Int16 baseId, Int16 absoluteId) {
            _width = block.area_inlineProgressionDimension;
            Int16 id = baseId;
            // The absolute form is used only when it is present and the base form is absent.
            if ((block.hasProperty(absoluteId))
                    && (!block.hasProperty(baseId))) {
                id = absoluteId;
            }
            int min = 0;
            int opt = 0;
            int max = 0;
            Property spacing = block.@get(id);
            if (spacing is Space) {
                min = spacing.@get((Int16)PropertyNumbers.MINIMUM).getMps(block);
                opt = spacing.@get((Int16)PropertyNumbers.OPTIMUM).getMps(block);
                max = spacing.@get((Int16)PropertyNumbers.MAXIMUM).getMps(block);
                SpacePrecedenceProperty tok = (SpacePrecedenceProperty)spacing.@get((Int16)PropertyNumbers.CONDITIONAL_PRECEDENCE);
                if (tok.isForced()) {
                    _precendenceToken = "force";
                }
                else {
                    if (!tok.isAuto()) {
                        _precedenceValue = tok.getInteger();
                    }
                }
                SpaceRetainProperty retain = (SpaceRetainProperty)spacing.@get((Int16)PropertyNumbers.SPACE_RETAIN);
                if (!retain.isAuto()) {
                    _retain = retain.getBool();
                }
            }
            else {
                // A plain length fixes min, opt and max to the same value and always retains the
                // space.
                int absolute = spacing.getMps(block);
                opt = absolute;
                max = absolute;
                min = absolute;
                _retain = true;
            }
            _range.set(min, opt, max);
            _range.normalise();
        }

        public virtual bool isForced() {
            return "force".Equals(_precendenceToken);
        }

        /// <summary>
        /// Discardable unless retain was set by a nonzero optimum, by a table cell border, by a
        /// plain length, or by an explicit space-retain value.
        /// </summary>
        public bool discardAtTopOfReferenceArea() {
            return !_retain;
        }

        public void subtract(int value) {
            _range.subtract(value);
        }
    }
}
