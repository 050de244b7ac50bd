/*
 * Describes the space before or after a block as a min/opt/max range, together with a precedence
 * and a retain flag. The fromBefore and fromAfter factories create one for a block and read its
 * space properties through populateFromBlock. A nonzero value of the absolute property then
 * overrides the range and forces retention. add combines specifiers and subtract reduces the
 * optimum. getIsForced and getDiscardAtTopOfReferenceArea report the precedence and retain
 * settings.
 */
using System;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.compound;
using ibex4.properties.generated;

namespace ibex4.utils {

    /// <summary>
    /// this specifies the space before or after a block. It can be assigned a range
    /// </summary>
    internal class SpaceSpecifier : ICloneable {

        private ObjectWithAttributes _parent;
        private RangeSpecifier _range = new RangeSpecifier();
        private int _width;
        // whether this space specifier will hold its value
        // across page breaks.
        bool _retain = false;
        /// <summary>
        /// Set to "force" when the precedence is forced, which is what getIsForced tests. Otherwise
        /// _precedenceValue holds a numeric precedence when one is specified.
        /// </summary>
        string _precendenceToken;
        int _precedenceValue;
        /// <summary>
        /// True when the block has either the base space property or its absolute variant.
        /// </summary>
        public bool space_attributes_exist;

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

        /// <summary>
        /// MemberwiseClone would leave the copy sharing this RangeSpecifier, so the copy gets a new
        /// range made by adding this one into a zero range. The other fields are copied shallowly.
        /// </summary>
        public object Clone() {
            SpaceSpecifier copy = (SpaceSpecifier)this.MemberwiseClone();
            copy._range = new RangeSpecifier().add(_range);
            return copy;
        }

        /// <summary>
        /// Reads the after-space with populateFromSpaceAfter. If the property that call passes as
        /// absoluteId has a nonzero value, that value fills all three range values and the space is
        /// retained. Example: a value of 6 gives 6/6/6, and the space is not discarded at the top
        /// of a reference area.
        /// </summary>
        public static SpaceSpecifier fromAfter(BlockLevelNode block) {
            SpaceSpecifier s = new SpaceSpecifier();
            s.populateFromSpaceAfter(block);
            s._parent = block;
            int min = block.get((short)81).getMps((ObjectWithAttributes)block);
            if (0 != min) {
                s.getRange().set(min, min, min);
                s._retain = true;
            }
            return s;
        }

        /// <summary>
        /// Works like fromAfter for the before side, with one extra case: a space not yet retained
        /// is retained when the block's parent is a table cell whose before border is wider than
        /// zero.
        /// </summary>
        public static SpaceSpecifier fromBefore(BlockLevelNode block) {
            SpaceSpecifier s = new SpaceSpecifier();
            s._parent = block;
            s.populateFromSpaceBefore(block);

            int min = block.get((short)80).getMps((ObjectWithAttributes)block);
            if (0 != min) {
                s._range.set(min);
                s._retain = true;
            }
            if (false == s._retain) {
                ObjectWithAttributes parent = block.getParent();
                if (parent != null && parent is FOTableCell) {
                    FOTableCell cell = (FOTableCell)parent;
                    if (cell.getBorderBeforeWidth() > 0) {
                        s._retain= true;
                    }
                }
            }
            return s;
        }

        protected void setRange(RangeSpecifier s) {
            this._range = s;
        }

        /// <summary>
        /// A null block gives a zero range. A split part that is not the leading part leaves the
        /// range as it is, which is zero for a new specifier.
        /// </summary>
        public void populateFromSpaceBefore(BlockOrInlineLevelNode block) {
            if (block == null) {
                _range.set(0, 0, 0);
                return;
            }
            if (block.getHasBeenSplit()) {
                if (!block.getIsLeadingPart()) {
                    return;  // ignore space-before on the non-leading parts of a split
                }
            }
            populateFromBlock(block, 84, 80);
        }

        /// <summary>
        /// Mirrors populateFromSpaceBefore: a null block gives zero, and only the trailing part of
        /// a split block reads its space-after.
        /// </summary>
        public void populateFromSpaceAfter(BlockOrInlineLevelNode block) {
            if (block == null) {
                _range.set(0, 0, 0);
                return;
            }
            if (block.getHasBeenSplit()) {
                if (!block.getIsTrailingPart()) {
                    return; // ignore space-after on the non-trailing parts of a split
                }
            }
            populateFromBlock(block, 85, 81);
        }

        /// <summary>
        /// Reads baseId unless only absoluteId is present. Example: when both are present, baseId
        /// wins; when only the absolute one is present, absoluteId is read. The block's inline
        /// width is copied first.
        /// </summary>
        public virtual void populateFromBlock(BlockOrInlineLevelNode block, short baseId, short absoluteId) {

            _width = block.allocation_inline_progression_dimension;

            // The non-absolute property has precedence over its "-absolute" variant.
            short aspect = baseId;
            bool absolute_specifiers_exist = block.getHasProperty(absoluteId);
            bool non_absolute_specifiers_exist = block.getHasProperty(baseId);
            space_attributes_exist = non_absolute_specifiers_exist ? true : absolute_specifiers_exist;

            if (absolute_specifiers_exist && (!non_absolute_specifiers_exist)) {
                aspect = absoluteId;
            }
            int max = 0;
            int opt = 0;
            int min = 0;

            Property prop = block.get(aspect);

            // A compound space supplies three separate lengths plus a precedence and a retain
            // setting. The precedence is either forced or a number, and retain changes only when
            // it is specified.
            if (prop is Space) {
                // Normal non-absolute Space compound found IN THIS BLOCK

                max = prop.get(283).getMps(block);
                min = prop.get(285).getMps(block);
                opt = prop.get(284).getMps(block);

                SpacePrecedenceProperty sp = (SpacePrecedenceProperty)prop.get(188);
                if (sp.getIsForced()) {
                    _precendenceToken = "force";
                } else if (!sp.getIsAuto(block)) {
                    _precedenceValue = sp.getInteger(block);
                }

                SpaceRetainProperty sr = (SpaceRetainProperty)prop.get(286);
                if (!sr.getIsAuto(block)) {
                    _retain = sr.getSpecifiedEquals("retain");
                }
            } else {
                // A plain length, or auto read as zero, sets all three values alike, and such a
                // space is always retained.
                if (prop.getIsAuto(block)) { // nothing to do, is automatically zero
                    min = opt = max = 0;
                } else {
                    min = opt = max = prop.getMps(block);
                }
                _retain = true;
            }

            _range.set(max, min, opt);
            // normalise lifts opt and max so that min <= opt <= max.
            _range.normalise();

        }

        public virtual bool getIsForced() {
            return "force".Equals(_precendenceToken);
        }

        /// <summary>
        /// The space is discarded at the top of a reference area exactly when it is not retained.
        /// </summary>
        public bool getDiscardAtTopOfReferenceArea() {
            return !_retain;
        }

        /// <summary>
        /// Only the optimum shrinks, and never below zero; min and max stay as they are.
        /// </summary>
        public void subtract(int value) {
            _range.subtract(value);
        }
    }

}
