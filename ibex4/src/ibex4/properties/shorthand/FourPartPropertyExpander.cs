/*
 * Expands four-sided shorthands, such as margin, padding and the border width, style and colour
 * groups, into one value per side. It follows the CSS rule for one to four space-separated values.
 * Each subclass passes the ids of its top, right, bottom and left properties, matching before,
 * end, after and start ids, and a precision level. Every write sends one absolute id together with
 * its paired relative id. The per-side border subclasses defined here parse through
 * AnyBorderShorthandPropertyExpander instead.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.regularex;

namespace ibex4.properties.shorthand
{
    /// <summary>
    /// Subclasses only fix the ids and the precision level; all parsing happens in
    /// createRealProperties here.
    /// </summary>
    abstract class FourPartPropertyExpander : ShortHandPropertyExpander
    {
        private short _idOfTopProperty;
        private short _idOfRightProperty;
        private short _idOfBottomProperty;
        private short _idOfLeftProperty;
        /// <summary>
        /// The relative ids are paired in order: top with before, right with end, bottom with
        /// after, left with start.
        /// </summary>
        private short _idOfBeforeProperty;
        private short _idOfEndProperty;
        private short _idOfAfterProperty;
        private short _idOfStartProperty;
        private short _precisionLevel;

        /// <summary>
        /// Parameters arrive as top, right, bottom, left, then before, end, after, start; the
        /// assignments below use a different order, but each value goes to its own field.
        /// </summary>
        public FourPartPropertyExpander(short nameTop,
            short nameRight, short nameBottom, short nameLeft,
            short nameBefore, short nameEnd, short nameAfter, short nameStart,
            short precisionLevel)
        {
            _idOfTopProperty = nameTop;
            _idOfLeftProperty = nameLeft;
            _idOfBottomProperty = nameBottom;
            _idOfRightProperty = nameRight;
            _idOfBeforeProperty  = nameBefore;
            _idOfStartProperty = nameStart;
            _idOfAfterProperty   = nameAfter;
            _idOfEndProperty = nameEnd;
            _precisionLevel = precisionLevel;
        }

        /// <summary>
        /// s must not be null, because Split is called on it directly.
        /// </summary>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            // The value is split on spaces; repeated, leading and trailing spaces add no chunks.
            string[] chunks = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Zero or one chunk puts the trimmed whole value on all four sides. A value of only
            // spaces gives zero chunks and sets each side to the empty string.
            if (chunks.Length <= 1)
            {
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty,  s.Trim(), _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty,    s.Trim(), _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty,   s.Trim(), _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty,  s.Trim(), _precisionLevel);
            }
            else if (chunks.Length == 2)
            {
                // With two values, the first goes to top and bottom and the second to right and
                // left, so "1pt 2pt" gives top 1pt, right 2pt, bottom 1pt, left 2pt.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty,  chunks[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty,   chunks[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty,    chunks[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty,   chunks[1], _precisionLevel);
            }
            else if (chunks.Length == 3)
            {
                // With three values, right and left share the middle one, so "1pt 2pt 3pt" gives
                // top 1pt, right 2pt, bottom 3pt, left 2pt.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, chunks[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, chunks[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, chunks[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, chunks[2], _precisionLevel);
            }
            else if (chunks.Length == 4)
            {
                // Four values go clockwise from the top: top, right, bottom, left.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, chunks[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, chunks[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, chunks[2], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, chunks[3], _precisionLevel);
            }
            else
            {
                // Five or more values set nothing and only log a warning.
                Logger.getLogger().warning(@"Could not set compound property from value '" + s + "'");
            }
        }
    }

    /// <summary>
    /// Four-part expander for border colour; it feeds the top, right, bottom and left colour ids
    /// along with their before, end, after and start counterparts.
    /// </summary>
    class BorderColorProperty : FourPartPropertyExpander
    {
        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_COLOR;
        }

        public BorderColorProperty() :base(Ids.BORDER_TOP_COLOR, Ids.BORDER_RIGHT_COLOR, Ids.BORDER_BOTTOM_COLOR, Ids.BORDER_LEFT_COLOR,
            Ids.BORDER_BEFORE_COLOR, Ids.BORDER_END_COLOR, Ids.BORDER_AFTER_COLOR, Ids.BORDER_START_COLOR,
            PrecisionLevels.BORDER_COLOR)
        { }
    }

    /// <summary>
    /// Border-side shorthand for the left edge. It uses the width, style and colour parsing of
    /// AnyBorderShorthandPropertyExpander, not the four-part split above.
    /// </summary>
    class BorderLeftProperty : AnyBorderShorthandPropertyExpander
    {
        public BorderLeftProperty(): base(Ids.BORDER_LEFT_WIDTH,
            Ids.BORDER_LEFT_STYLE, Ids.BORDER_LEFT_COLOR, PrecisionLevels.BORDER_LEFT) { }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_LEFT;
        }
    }

    /// <summary>
    /// Right-edge counterpart of BorderLeftProperty, writing the right width, style and colour ids.
    /// </summary>
    class BorderRightProperty : AnyBorderShorthandPropertyExpander
    {
        public BorderRightProperty(): base(Ids.BORDER_RIGHT_WIDTH,
            Ids.BORDER_RIGHT_STYLE, Ids.BORDER_RIGHT_COLOR, PrecisionLevels.BORDER_RIGHT) { }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_RIGHT;
        }
    }

    /// <summary>
    /// Four-part expander for border style, so "solid dashed" puts solid on top and bottom and
    /// dashed on right and left.
    /// </summary>
    class BorderStyleProperty : FourPartPropertyExpander
    {
        public BorderStyleProperty() :base(Ids.BORDER_TOP_STYLE, Ids.BORDER_RIGHT_STYLE, Ids.BORDER_BOTTOM_STYLE, Ids.BORDER_LEFT_STYLE,
         Ids.BORDER_BEFORE_STYLE, Ids.BORDER_END_STYLE, Ids.BORDER_AFTER_STYLE, Ids.BORDER_START_STYLE,
         PrecisionLevels.BORDER_STYLE){}

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_STYLE;
        }
    }

    /// <summary>
    /// Top-edge counterpart of BorderLeftProperty, writing the top width, style and colour ids.
    /// </summary>
    class BorderTopProperty : AnyBorderShorthandPropertyExpander
    {
        public BorderTopProperty() :base(Ids.BORDER_TOP_WIDTH,
            Ids.BORDER_TOP_STYLE, Ids.BORDER_TOP_COLOR, PrecisionLevels.BORDER_TOP) { }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_TOP;
        }
    }

    /// <summary>
    /// Four-part expander for border width, writing the width ids of all four sides and their
    /// relative counterparts.
    /// </summary>
    class BorderWidthProperty : FourPartPropertyExpander
    {
        public BorderWidthProperty() : base(Ids.BORDER_TOP_WIDTH, Ids.BORDER_RIGHT_WIDTH, Ids.BORDER_BOTTOM_WIDTH, Ids.BORDER_LEFT_WIDTH,
            Ids.BORDER_BEFORE_WIDTH, Ids.BORDER_END_WIDTH, Ids.BORDER_AFTER_WIDTH, Ids.BORDER_START_WIDTH,
            PrecisionLevels.BORDER_WIDTH){}

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER_WIDTH;
        }
    }

    class MarginProperty : FourPartPropertyExpander
    {
        /// <summary>
        /// Margin passes (short)0 in all four relative id positions, so each margin write carries 0
        /// as its paired id.
        /// </summary>
        public MarginProperty() : base(Ids.MARGIN_TOP, Ids.MARGIN_RIGHT, Ids.MARGIN_BOTTOM, Ids.MARGIN_LEFT,
            (short)0, (short)0, (short)0, (short)0,
            PrecisionLevels.MARGIN) { }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.MARGIN;
        }
    }

    class PaddingProperty : FourPartPropertyExpander
    {
        /// <summary>
        /// Padding, unlike margin, supplies the padding before, end, after and start ids as its
        /// relative ids.
        /// </summary>
        public PaddingProperty() : base(Ids.PADDING_TOP, Ids.PADDING_RIGHT, Ids.PADDING_BOTTOM, Ids.PADDING_LEFT,
            Ids.PADDING_BEFORE, Ids.PADDING_END, Ids.PADDING_AFTER, Ids.PADDING_START,
            PrecisionLevels.PADDING) { }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our canonical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.PADDING;
        }
    }

}
