namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-size</code></b>
    * <p>Applies to all elements. Specifies the font size. Percentage values
    * refer to the parent element's font size.
    * <p>Type: Compound.
    * <p>Datatype: Length | Percentage.
    * <p>Initial value: medium
    * <p>Inherited: yes.
    * <p>Percentages: refer to parent element's font size.
    * <p>Media: all.
    */
    internal class FontSizeProperty : FontSize {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "font-size";
        }

        /// <summary>
        /// The identifiers in this group run without gaps from 66 for font-size to 121 for
        /// text-shadow, and no two classes here share one. A new attribute needs a number not
        /// already taken.
        /// </summary>
        public override short getId() {
            return 66;
        }

        /// <summary>
        /// Starts the attribute at the same text that getDefault returns. If this keyword is
        /// changed, getDefault must be changed to match, or the two starting values will differ.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "medium");
        }

        /// <summary>
        /// Static, so the default can be read without building an instance. The context argument is
        /// not used in this body.
        /// </summary>
        public static string getDefault(RenderingContext rc) {
            return "medium";
        }

        /// <summary>
        /// Delegates to the static name, so the instance name and the class-level name always
        /// match.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages on this attribute resolve against a font size, as the font_size argument
        /// selects. For example, with a reference size of 12pt, a value of 150% gives 18pt.
        /// </summary>
        public FontSizeProperty(RenderingContext rc) : base(rc, ePercentRefersTo.font_size) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-stretch</code></b>
    * <p>Applies to all elements. Indicates the desired amount of condensing or
    * expansion in the glyphs used to render a character data. [Note: only used
    * as a descriptor in font-matching].
    * <p>Type: Enumeration.
    * <p>Enumeration { none }.
    * <p>Datatype: Keyword.
    * <p>Initial value: normal.
    * <p>Inherited: yes.
    * <p>Percentages: N/A
    * <p>Media: all.
    */
    internal class FontStretchProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class has no initialise or getDefault override, so its starting value comes
            // entirely from Property.
            return "font-stretch";
        }

        public override short getId() {
            // Follows font-size at 66 in the consecutive run.
            return 67;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Passes no percentage reference, unlike the length-based attributes.
        /// </summary>
        public FontStretchProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-size-adjust</code></b>
    * <p>Applies to all elements. Indicates whether the glyphs should be sized
    * such that the height of the lower-case characters are to be scaled to a
    * minimum size, as a percentage of the height of the upper case characters.
    * <p>Type: Enumeration.
    * <p>Enumeration { none | inherited }.
    * <p>Datatype: Keyword | Inherited.
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class FontSizeAdjustProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This name is the attribute name matched in the source document, so spelling and
            // hyphens matter.
            return "font-size-adjust";
        }

        public override short getId() {
            return 68;
        }

        /// <summary>
        /// Starts as the keyword none, the same text that getDefault returns.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "none");
        }

        /// <summary>
        /// Must return the same text that initialise passes to setSpecified.
        /// </summary>
        public static string getDefault(RenderingContext rc) {
            return "none";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Built on Property directly, so the value is kept as given rather than as a length.
        /// </summary>
        public FontSizeAdjustProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-style</code></b>
    * <p>Applies to all elements. This property selects a font that is labeled
    * with the specified font style. A font that is labeled oblique in fact
    * often has a nonzero slant angle.
    * <p>Type: Enumeration.
    * <p>Enumeration { normal | italic | oblique | backslant }.
    * <p>Datatype: Keyword.
    * <p>Initial value: normal.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class FontStyleProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // Returned unchanged by getName through delegation.
            return "font-style";
        }

        public override short getId() {
            return 69;
        }

        /// <summary>
        /// Starts as normal. getDefault must return the same keyword.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "normal");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the text set in initialise.
            return "normal";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed on. There is no percentage reference because the value is a
        /// keyword.
        /// </summary>
        public FontStyleProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-variant</code></b>
    * <p>Applies to all elements. Specifies whether the text is to be rendered
    * using the small-caps font. A small-caps font is one in which all the
    * lower-case characters have been replaced by upper-case characters,
    * which are have the same weights as the lowercase characters and glyphs
    * that are otherwise similar to upper-case glyphs.
    * <p>Type: Enumeration.
    * <p>Enumeration { normal | small-caps | inherited }.
    * <p>Datatype: Keyword | Inherited.
    * <p>Initial value: normal.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class FontVariantProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // The attribute name used for lookup by getName.
            return "font-variant";
        }

        public override short getId() {
            return 70;
        }

        /// <summary>
        /// Starts as normal, the same keyword that getDefault returns.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "normal");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "normal";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// A keyword attribute, so no percentage reference is given.
        /// </summary>
        public FontVariantProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>font-weight</code></b>
    * <p>Applies to all elements. Specifies the weight of the font.
    * <p>Type: Enumeration.
    * <p>Enumeration { normal | bold | 100 | 200 | 300 | 400 | 500 | 600 | 700
    * | 800 | 900 }.
    * <p>Datatype: Keyword|Number
    * <p>Initial value: normal.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class FontWeightProperty : FontWeight {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class derives from FontWeight rather than Property, so parsing of the keyword
            // and numeric weights happens in that base.
            return "font-weight";
        }

        public override short getId() {
            return 71;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as the keyword normal, not a number. Any mapping of the keyword to a weight
            // is left to the base class.
            setSpecified(rc, "normal");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "normal";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// No percentage reference is given, since weights are not lengths.
        /// </summary>
        public FontWeightProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>country</code></b>
    * <p>Applies to all elements. The value of the property is the country code
    * based on ISO3166. The country code is used for font selection.
    * <p>Type: Primitive.
    * <p>Datatype: Country.
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class CountryProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class has no default override. The starting value comes from Property.
            return "country";
        }

        public override short getId() {
            return 72;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public CountryProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>language</code></b>
    * <p>Applies to all elements. The value of the property is the language tag
    * based on ISO639 and RFC1766. The language tag is used for font selection
    * and hyphenation.
    * <p>Type: Primitive.
    * <p>Datatype: Language.
    * <p>Initial value: none.
    * <p>Inherited: yes
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class LanguageProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class has no default override, like country and script.
            return "language";
        }

        public override short getId() {
            return 73;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public LanguageProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>script</code></b>
    * <p>Applies to all elements. The value of the property is the script tag
    * based on ISO15924. The script tag is used for font selection and
    * hyphenation.
    * <p>Type: Primitive.
    * <p>Datatype: Script.
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class ScriptProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class has no default override.
            return "script";
        }

        public override short getId() {
            return 74;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public ScriptProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenate</code></b>
    * <p>Applies to fo:character and discretionary fo:leader. Specifies the
    * operational state of the hyphenation function.
    * <p>Type: Enumeration.
    * <p>Enumeration { false | true }.
    * <p>Datatype: Boolean/Keyword.
    * <p>Initial value: false.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenateProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            // This class has no initialise or getDefault override, so the starting value is
            // whatever Property supplies.
            return "hyphenate";
        }

        public override short getId() {
            return 75;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public HyphenateProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenation-character</code></b>
    * <p>Applies to fo:character, fo:leader, and fo:footnote. Specifies the
    * character that is to be used as the hyphenation character. If the
    * property is a character but no marker, the character includes required
    * attributes.
    * <p>Type: Primitive.
    * <p>Datatype: Character.
    * <p>Initial value: U+00AD (i.e. discretionary hyphen).
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenationCharacterProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "hyphenation-character";
        }

        public override short getId() {
            return 76;
        }

        public override void initialise(RenderingContext rc) {
            // The value set here is the discretionary hyphen, U+00AD. getDefault must return the same
            // text.
            setSpecified(rc, "\u00AD");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept identical to the text in initialise.
            return "\u00AD";
        }

        public override string getName() {
            return getPropertyName();
        }

        public HyphenationCharacterProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenation-push-character-count</code></b>
    * <p>Applies to non-discretionary fo:leader and fo:character. Specifies the
    * smallest number of characters from the first part of a hyphenated word
    * that will be retained before hyphenation.
    * <p>Type: Primitive.
    * <p>Datatype: Number.
    * <p>Initial value: 2.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenationPushCharacterCountProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "hyphenation-push-character-count";
        }

        public override short getId() {
            return 77;
        }

        public override void initialise(RenderingContext rc) {
            // The count is given as text, "2", and is converted by the base class.
            setSpecified(rc, "2");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "2";
        }

        public override string getName() {
            return getPropertyName();
        }

        public HyphenationPushCharacterCountProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenation-remain-character-count</code></b>
    * <p>Applies to fo:character and non-discretionary fo:leader. Specifies the
    * smallest number of characters from the second part of a hyphenated word
    * that will be carried over to a new line.
    * <p>Type: Primitive.
    * <p>Datatype: Number.
    * <p>Initial value: 2.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenationRemainCharacterCountProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "hyphenation-remain-character-count";
        }

        public override short getId() {
            return 78;
        }

        public override void initialise(RenderingContext rc) {
            // The count is given as text, "2", and is kept in step with getDefault.
            setSpecified(rc, "2");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "2";
        }

        public override string getName() {
            return getPropertyName();
        }

        public HyphenationRemainCharacterCountProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenation-ladder-count</code></b>
    * <p>Applies to fo:character and non-discretionary fo:leader. Specifies the
    * maximum number of consecutive lines that may end in hyphens. A negative
    * value or "no-limit" specifies no limit.
    * <p>Type: Primitive.
    * <p>Datatype: Integer ]0, inf[ | no-limit.
    * <p>Initial value: no-limit.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenationLadderCountProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "hyphenation-ladder-count";
        }

        public override short getId() {
            return 79;
        }

        public override void initialise(RenderingContext rc) {
            // The value set here is a single space character, the same text that getDefault
            // returns.
            setSpecified(rc, " ");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept identical to the text in initialise.
            return " ";
        }

        public override string getName() {
            return getPropertyName();
        }

        public HyphenationLadderCountProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>margin-top</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * a margin to be applied on the edge of an area. A negative value specifies
    * that the border and padding and content area dimensions should grow
    * larger. A positive value specifies that those dimensions should be
    * smaller.
    * <p>Datatype: Length | Percent.
    * <p>Length datatype: margin-top.
    * <p>Length initial value: 0.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: refer to line-height.
    * <p>Media: all.
    */
    internal class MarginTopProperty : MarginWidthInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "margin-top";
        }

        public override short getId() {
            return 80;
        }

        public override void initialise(RenderingContext rc) {
            // The zero margin carries a pt unit, so the value parses as a length rather than a
            // bare number.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentage handling is left to MarginWidthInherit, since no reference is passed here.
        /// </summary>
        public MarginTopProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>margin-bottom</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * a margin to be applied on the edge of an area. A negative value specifies
    * that the border and padding and content area dimensions should grow
    * larger. A positive value specifies that those dimensions should be
    * smaller.
    * <p>Datatype: Length | Percent.
    * <p>Length datatype: margin bottom.
    * <p>Length initial value: 0.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: refer to line-height.
    * <p>Media: all.
    */
    internal class MarginBottomProperty : MarginWidthInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "margin-bottom";
        }

        public override short getId() {
            return 81;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt, like the other three margins.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// No percentage reference is passed, as with margin-top.
        /// </summary>
        public MarginBottomProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>margin-left</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * a margin to be applied on the edge of an area. A negative value specifies
    * that the border and padding and content area dimensions should grow
    * larger. A positive value specifies that those dimensions should be
    * smaller.
    * <p>Datatype: Length | Percent.
    * <p>Length datatype: margin-left.
    * <p>Length initial value: 0.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: refer to line-height.
    * <p>Media: all.
    */
    internal class MarginLeftProperty : MarginWidthInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "margin-left";
        }

        public override short getId() {
            return 82;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt, the same text that getDefault returns.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Same base and same arguments as the other margins.
        /// </summary>
        public MarginLeftProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>margin-right</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * a margin to be applied on the edge of an area. A negative value specifies
    * that the border and padding and content area dimensions should grow
    * larger. A positive value specifies that those dimensions should be
    * smaller.
    * <p>Datatype: Length | Percent.
    * <p>Length datatype: margin-right.
    * <p>Length initial value: 0.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: refer to line-height.
    * <p>Media: all.
    */
    internal class MarginRightProperty : MarginWidthInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "margin-right";
        }

        public override short getId() {
            return 83;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt, the same text that getDefault returns.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Same base and same arguments as the other margins.
        /// </summary>
        public MarginRightProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>space-before</code></b>
    * <p>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * the space before an element.
    * <p>Type: Compound.
    * <p>Datatype: space-optimum and 3 subtype(s), w/o compound.
    * <p>space-optimum datatype: number | length | percent.
    * <p>space-optimum initial value: 0pt.
    * <p>space-optimum inherited: yes.
    * <p>space-optimum subtype: Length | Percentage (<block-level>: refers to
    * height of nominal font size; <inline-level>: line-height)
    * <p>space-maximum datatype: number | length | percent.
    * <p>space-maximum initial value: 0pt.
    * <p>space-maximum inherited: yes.
    * <p>space-maximum subtype: Length | Percentage (<block-level>: refers to
    * height of nominal font size; <inline-level>: line-height)
    * <p>space-minimum datatype: number | length | percent.
    * <p>space-minimum initial value: 0pt.
    * <p>space-minimum inherited: yes.
    * <p>space-minimum subtype: Length | Percentage (<block-level>: refers to
    * height of nominal font size; <inline-level>: line-height)
    * <p>space-precedence datatype: number | force | auto.
    * <p>space-precedence initial value: auto.
    * <p>space-precedence inherited: yes.
    * <p>space-precedence subtype: Number | force | auto.
    * <p>space-conditionality datatype: discard | retain.
    * <p>space-conditionality initial value: retain.
    * <p>space-conditionality inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nominal font size;
    * <inline-level>: line-height.
    * <p>Media: all.
    */
    internal class SpaceBeforeProperty : Space {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "space-before";
        }

        public override short getId() {
            // This compound attribute has no initialise override, so each of its parts starts from
            // what Space supplies.
            return 84;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against height. For example, 50% of a 20pt reference gives 10pt.
        /// </summary>
        public SpaceBeforeProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>space-after</code></b>
    * <p>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * the space after an element.
    * <p>Type: Compound.
    * <p>Datatype: space-optimum and 3 subtype(s), w/o compound.
    * <p>space-optimum datatype: number | length | percent.
    * <p>space-optimum initial value: 0pt.
    * <p>space-optimum inherited: yes.
    * <p>space-optimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-maximum datatype: number | length | percent.
    * <p>space-maximum initial value: 0pt.
    * <p>space-maximum inherited: yes.
    * <p>space-maximum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-minimum datatype: number | length | percent.
    * <p>space-minimum initial value: 0pt.
    * <p>space-minimum inherited: yes.
    * <p>space-minimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-precedence datatype: number | force | auto.
    * <p>space-precedence initial value: auto.
    * <p>space-precedence inherited: yes.
    * <p>space-precedence subtype: Number | force | auto.
    * <p>space-conditionality datatype: discard | retain.
    * <p>space-conditionality initial value: retain.
    * <p>space-conditionality inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nominal font size;
    * <inline-level>: line-height.
    * <p>Media: all.
    */
    internal class SpaceAfterProperty : Space {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "space-after";
        }

        public override short getId() {
            // Like space-before, this class has no default override.
            return 85;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Uses the same height reference as space-before, so the before and after spacing scale
        /// alike.
        /// </summary>
        public SpaceAfterProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>start-indent</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * the inset (added to any start inset specified by padding) that is caused
    * by this element's start placement border.
    * <p>Datatype: Length or Percent.
    * <p>Length datatype: start-indent.
    * <p>Length initial value: 0pt.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>?.
    * <p>Media: all.
    */
    internal class StartIndentProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "start-indent";
        }

        public override short getId() {
            return 86;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt. getDefault must return the same text.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against width. For example, 10% of a 400pt width gives 40pt.
        /// </summary>
        public StartIndentProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>end-indent</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * the inset (added to any end inset specified by padding) that is caused
    * by this element's end placement border.
    * <p>Datatype: Length or Percent.
    * <p>Length datatype: end-indent.
    * <p>Length initial value: 0pt.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class EndIndentProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "end-indent";
        }

        public override short getId() {
            return 87;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt. getDefault must return the same text.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Uses the width reference, the same as start-indent.
        /// </summary>
        public EndIndentProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>space-end</code></b>
    * <p>Applies to all elements. Specifies the space that separates adjacent
    * boxes in the inline progression direction. In contrast to
    * .space-before and .space-after, this use does not lead to a reference
    * area being generated for the space.
    * <p>Type: Compound.
    * <p>Datatype: space-optimum and 3 subtype(s), w/o compound.
    * <p>space-optimum datatype: number | length | percent.
    * <p>space-optimum initial value: 0pt.
    * <p>space-optimum inherited: yes.
    * <p>space-optimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-maximum datatype: number | length | percent.
    * <p>space-maximum initial value: 0pt.
    * <p>space-maximum inherited: yes
    * <p>space-maximum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-minimum datatype: number | length | percent.
    * <p>space-minimum initial value: 0pt.
    * <p>space-minimum inherited: yes.
    * <p>space-minimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-precedence datatype: number | force | auto.
    * <p>space-precedence initial value: auto.
    * <p>space-precedence inherited: yes.
    * <p>space-precedence subtype: Number | force | auto.
    * <p>space-conditionality datatype: discard | retain.
    * <p>space-conditionality initial value: retain.
    * <p>space-conditionality inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nominal font size;
    * <inline-level>: line-height.
    * <p>Media: all.
    */
    internal class SpaceEndProperty : Space {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "space-end";
        }

        public override short getId() {
            // This class has no default override. Space supplies the starting parts.
            return 88;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Unlike space-before and space-after, percentages here resolve against the inline
        /// progression dimension. For example, 5% of 300pt gives 15pt.
        /// </summary>
        public SpaceEndProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.inline_progression_dimension) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>space-start</code></b>
    * <p>Applies to all elements. Specifies the space that separates adjacent
    * boxes in the inline progression direction. In contrast to
    * .space-before and .space-after, this use does not lead to a reference
    * area being generated for the space.
    * <p>Type: Compound.
    * <p>Datatype: space-optimum and 3 subtype(s), w/o compound.
    * <p>space-optimum datatype: number | length | percent.
    * <p>space-optimum initial value: 0pt.
    * <p>space-optimum inherited: yes.
    * <p>space-optimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-maximum datatype: number | length | percent.
    * <p>space-maximum initial value: 0pt.
    * <p>space-maximum inherited: yes.
    * <p>space-maximum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-minimum datatype: number | length | percent.
    * <p>space-minimum initial value: 0pt.
    * <p>space-minimum inherited: yes.
    * <p>space-minimum subtype: Length | Percentage <block-level>: refers to
    * height of nominal font size; <inline-level>: line-height.
    * <p>space-precedence datatype: number | force | auto.
    * <p>space-precedence initial value: auto.
    * <p>space-precedence inherited: yes.
    * <p>space-precedence subtype: Number | force | auto.
    * <p>space-conditionality datatype: discard | retain.
    * <p>space-conditionality initial value: retain.
    * <p>space-conditionality inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nominal font size;
    * <inline-level>: line-height.
    * <p>Media: all.
    */
    internal class SpaceStartProperty : Space {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "space-start";
        }

        public override short getId() {
            // This class has no default override.
            return 89;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Uses the same inline progression reference as space-end.
        /// </summary>
        public SpaceStartProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.inline_progression_dimension) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>relative-position</code></b>
    * <p>Applies to all formatting objects that establish a reference area.
    * Specifies whether the reference area is to be positioned relatively or not.
    * <p>Type: Enumeration.
    * <p>Enumeration { static | relative }.
    * <p>Datatype: Keyword.
    * <p>Initial value: static.
    * <p>Inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class RelativePositionProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "relative-position";
        }

        public override short getId() {
            return 90;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as static, the same keyword that getDefault returns.
            setSpecified(rc, "static");
        }

        public static string getDefault(RenderingContext rc) {
            return "static";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public RelativePositionProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>alignment-adjust</code></b>
    * <p>Applies to all inline-level formatting objects. Specifies how to adjust
    * the baseline-identifier of an object.
    * <p>Datatype: Length or Percent | Keyword | Inherited.
    * <p>Length datatype: alignment-adjust.
    * <p>Length initial value: 0.
    * <p>Length inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    * <p>Keyword datatype: alignment-adjust.
    * <p>Keyword initial value: auto.
    * <p>Keyword inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    * <p>Inherited datatype: alignment-adjust.
    * <p>Inherited initial value: 0.
    * <p>Inherited inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class AlignmentAdjustProperty : AbstractAlignmentAdjustProperty {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "alignment-adjust";
        }

        public override short getId() {
            return 91;
        }

        public override void initialise(RenderingContext rc) {
            // The keyword auto is used as the starting value, not a length.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Any percentage handling is left to AbstractAlignmentAdjustProperty.
        /// </summary>
        public AlignmentAdjustProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>alignment-baseline</code></b>
    * <p>Applies to inline-level formatting objects and fo:marker. Specifies
    * the alignment point within the line box for the child.
    * <p>Type: Enumeration.
    * <p>Enumeration { auto | baseline | before-edge | text-before-edge | middle
    * | central | after-edge | text-after-edge | ideographic | alphabetic |
    * hanging | mathematical }.
    * <p>Datatype: Keyword.
    * <p>Initial value: auto.
    * <p>Inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class AlignmentBaselineProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "alignment-baseline";
        }

        public override short getId() {
            return 92;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public AlignmentBaselineProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>baseline-shift</code></b>
    * <p>Applies to inline-level formatting objects and fo:marker. Specifies
    * the shift direction of the alignment point of the inline-level
    * formatting objects with respect to the dominant-baseline of its
    * ancestors alignment point.
    * <p>Datatype: Keyword or Percent/Length | Inherited.
    * <p>Keyword datatype: baseline-shift.
    * <p>Keyword initial value: baseline.
    * <p>Keyword inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    * <p>Length or Percent datatype: baseline-shift.
    * <p>Length or Percent initial value: 0.
    * <p>Length or Percent inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    * <p>Inherited datatype: baseline-shift.
    * <p>Inherited initial value: normal.
    * <p>Inherited inherited: no.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class BaselineShiftProperty : AbstractBaselineShift {
        public static string getPropertyName() {
            return "baseline-shift";
        }

        public override short getId() {
            return 93;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as the keyword baseline, so no shift applies until a value is given.
            setSpecified(rc, "baseline");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "baseline";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// The shift calculation is left to AbstractBaselineShift. Percentages refer to the
        /// line-height.
        /// </summary>
        public BaselineShiftProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.line_height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>display-align</code></b>
    * <p>Applies to block containers and fo:flow objects. Specifies the alignment
    * of the area or areas within a reference area.
    * <p>Type: Enumeration.
    * <p>Enumeration { auto | before | center | after }.
    * <p>Datatype: Keyword.
    * <p>Initial value: auto.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class DisplayAlignProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "display-align";
        }

        public override short getId() {
            return 94;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        public DisplayAlignProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>dominant-baseline</code></b>
    * <p>Applies to inline-level formatting objects and fo:marker. Specifies the
    * dominant-baseline for the parent formatting objocts and fo:markers.
    * <p>Type: Enumeration.
    * <p>Enumeration { auto | use-script | no-change | reset-size | ideographic
    * | alphabetic | hanging | mathematical | central | middle |
    * text-after-edge | text-before-edge }.
    * <p>Datatype: Keyword.
    * <p>Initial value: auto.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class DominantBaselineProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "dominant-baseline";
        }

        public override short getId() {
            return 95;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        public DominantBaselineProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>relative-align</code></b>
    * <p> Type: Enumeration.
    * <p>Enumeration { before | baseline }.
    * <p>Datatype: fixed | inherit
    * <p>Media: all.
    */
    internal class RelativeAlignProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "relative-align";
        }

        public override short getId() {
            // This class has no default override, so Property supplies the starting value.
            return 96;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to the base.
        /// </summary>
        public RelativeAlignProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>block-progression-dimension</code></b>
    * <p>Applies to block containers, blocks, tables, table-row-group,
    * table-header, table-footer, table-row, table-cell, lists, and list-items.
    * Specifies the block-progression-dimension.
    * <p>Type: Compound.
    * <p>Datatype: length-range and 3 subtype(s), w/o compound.
    * <p>length-range datatype: length | percent([0%, inf%]) | auto | inherit.
    * <p>length-range initial value: auto.
    * <p>length-range inherited: no.
    * <p>length-range subtype: Length | Percentage | Enumeration { auto }.
    * <p>minimum datatype: length | percent([0%, inf%]) .
    * <p>minimum initial value: 0pt.
    * <p>minimum inherited: no.
    * <p>minimum subtype: Length | Percentage.
    * <p>optimum datatype: length | percent([0%, inf%]) | auto .
    * <p>optimum initial value: 0pt.
    * <p>optimum inherited: no.
    * <p>optimum subtype: Length | Percentage | Enumeration { auto }.
    * <p>maximum datatype: length | percent([0%, inf%]).
    * <p>maximum initial value: 0pt.
    * <p>maximum inherited: no.
    * <p>maximum subtype: Length | Percentage.
    * <p>Percentages: <block-level, tables>: N/A; <lists>: refer to width
    * <p>Media: all.
    */
    internal class BlockProgressionDimensionProperty : BlockProgressionBase {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "block-progression-dimension";
        }

        public override short getId() {
            return 97;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, so the range stays open until a size is given.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages refer to the height. Resolution is left to LengthPercentageRangeAutoInherit.
        /// </summary>
        public BlockProgressionDimensionProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>content-height</code></b>
    * <p>
    * <p>Applies to fo:{bidi-}external-graphic and fo:instream-foreign-object.
    * Specifies the intrinsic height definition of the content object.
    * <p>Datatype: length | percentage | auto | scale-to-fit | inherit
    * <p>Initial value: auto
    * <p>Inherited: yes
    * <p>Percentages: refer to height of the reference area.
    * <p>Media: visual and interactive.
    */
    internal class ContentHeightProperty : LengthPercentageAutoInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "content-height";
        }

        public override short getId() {
            return 98;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against the content reference rather than width or height.
        /// </summary>
        public ContentHeightProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.content) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>content-width</code></b>
    * <p>Applies to fo:{bidi-}external-graphic and fo:instream-foreign-object.
    * Specifies the intrinsic width definition of the content object.
    * <p>Datatype: length | percentage | auto | scale-to-fit | inherit
    * <p>Initial value: auto
    * <p>Inherited: yes
    * <p>Percentages: refer to width of the reference area.
    * <p>Media: visual and interactive.
    */
    internal class ContentWidthProperty : LengthPercentageAutoInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "content-width";
        }

        public override short getId() {
            return 99;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Uses the content reference, the same as content-height.
        /// </summary>
        public ContentWidthProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.content) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>height</code></b>
    * <p>Applies to all formatting objects that are not table-column. Specifies
    * a suggested value for the height of the content rectangle. This property
    * is a simplified shorthand to try to simplify its binding with XSLT.
    * <p>Type: Primitive.
    * <p>Datatype: Automatic length percent.
    * <p>Length datatype: height.
    * <p>Initial value: auto
    * <p>Length inherited: no.
    * <p>Percentages: <block-level>: refer to nearest block-level ancestor;
    * <inline-level, floats>: N/A.
    * <p>Media: all.
    */
    internal class HeightProperty : LengthPercentageAutoInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "height";
        }

        public override short getId() {
            return 100;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against height. For example, 25% of 800pt gives 200pt.
        /// </summary>
        public HeightProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.compound;
    /**
    * <b><code>inline-progression-dimension</code></b>
    * <p>Applies to all elements that are not table-column and are formatted by
    * visual or aural media. Specifies the inline-progression-dimension.
    * <p>Type: Compound.
    * <p>Datatype: length-range and 3 subtype(s), w/o compound.
    * <p>length-range datatype: length | percent([0%, inf%]) | auto | inherit.
    * <p>length-range initial value: auto.
    * <p>length-range inherited: yes.
    * <p>length-range subtype: Length | Percentage | Enumeration { auto }.
    * <p>minimum datatype: length | percent([0%, inf%]).
    * <p>minimum initial value: 0pt.
    * <p>minimum inherited: no.
    * <p>minimum subtype: Length | Percentage.
    * <p>optimum datatype: length | percent([0%, inf%]) | auto.
    * <p>optimum initial value: 0pt.
    * <p>optimum inherited: no.
    * <p>optimum subtype: Length | Percentage | Enumeration { auto }.
    * <p>maximum datatype: length | percent([0%, inf%]) | no-limit.
    * <p>maximum initial value: 0pt.
    * <p>maximum inherited: no.
    * <p>maximum subtype: Length | Percentage | Enumeration { no-limit }.
    * <p>Percentages: refer to width.
    * <p>Media: all.
    */
    internal class InlineProgressionDimensionProperty : LengthPercentageRangeAutoInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "inline-progression-dimension";
        }

        public override short getId() {
            return 100;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same as block-progression-dimension.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages refer to the width.
        /// </summary>
        public InlineProgressionDimensionProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>max-height</code></b>
    * <p>Applies to all elements except non-replaced inline elements, and
    * table-column. Specifies a max-height constraint on an element. The
    * element's height cannot be greater than this constraint.
    * <p>Datatype: Length or Percent.
    * <p>Length datatype: max-height.
    * <p>Length initial value: 0pt.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class MaxHeightProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "max-height";
        }

        public override short getId() {
            return 102;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt. getDefault must return the same text.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against height.
        /// </summary>
        public MaxHeightProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>max-width</code></b>
    * <p>Applies to all elements except non-replaced inline elements, and
    * table-column. Specifies a max-width constraint on an element. The
    * element's width cannot be greater than this constraint.
    * <p>Type: Primitive.
    * <p>Datatype: No limit length percent.
    * <p>Length datatype: max-width.
    * <p>Length initial value: No limit.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class MaxWidthProperty : LengthPercentageNoneInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "max-width";
        }

        public override short getId() {
            return 103;
        }

        public override void initialise(RenderingContext rc) {
            // The keyword none is used as the starting value, which the None-accepting base
            // allows.
            setSpecified(rc, "none");
        }

        public static string getDefault(RenderingContext rc) {
            // Kept equal to the initialise text.
            return "none";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against width.
        /// </summary>
        public MaxWidthProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>min-height</code></b>
    * <p>Applies to all elements except non-replaced inline elements, and
    * table-column. Specifies a min-height constraint on an element. The
    * element's height cannot be smaller than this constraint.
    * <p>Datatype: Length.
    * <p>Length datatype: min-height.
    * <p>Length initial value: 0pt.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to height of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class MinHeightProperty : LengthPercentageNoneInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "min-height";
        }

        public override short getId() {
            return 104;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt. getDefault must return the same text.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against height, the same as max-height.
        /// </summary>
        public MinHeightProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.height) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.config;
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>min-width</code></b>
    * <p>Applies to all elements except non-replaced inline elements, and
    * table-column. Specifies a min-width constraint on an element. The
    * element's width cannot be smaller than this constraint.
    * <p>Datatype: Length.
    * <p>Length datatype: min-width.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class MinWidthProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "min-width";
        }

        public override short getId() {
            return 105;
        }

        public override void initialise(RenderingContext rc) {
            // The starting value is taken from UserAgentDefaults.MinimumWidth rather than a literal.
            setSpecified(rc, UserAgentDefaults.MinimumWidth);
        }

        public static string getDefault(RenderingContext rc) {
            // Reads the same member as initialise, so the two stay in step.
            return UserAgentDefaults.MinimumWidth;
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against width.
        /// </summary>
        public MinWidthProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>scaling</code></b>
    * <p>Applies to fo:{bidi-}external-graphics and fo:instream-foreign-object.
    * Specifies whether the content can be scaled independently in the inline
    * progression direction and the block progression direction to fill the
    * allocated space.
    * <p>Datatype: Enumeration uniform | non-uniform
    * <p>Initial value: uniform
    * <p>Inherited: yes
    * <p>Percentages: N/A
    * <p>Media: visual and interactive.
    */
    internal class ScalingProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "scaling";
        }

        public override short getId() {
            return 101;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as uniform, the same keyword that getDefault returns.
            setSpecified(rc, "uniform");
        }

        public static string getDefault(RenderingContext rc) {
            return "uniform";
        }

        public override string getName() {
            return getPropertyName();
        }

        public ScalingProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>scaling-method</code></b>
    * <p>
    * Applies to fo:{bidi-}external-graphics and fo:instream-foreign-object.
    * Specifies the method used by a formatter to scale a content object whose
    * size has been constrained by the formatter. This operates subject to the
    * constraints in effect specified by the scaling property.
    * <p>Datatype: Enumeration auto | integer-pixels | resample-any-method
    * <p>Initial value: auto
    * <p>Inherited: yes
    * <p>Percentages: N/A
    * <p>Media: visual and interactive
    */
    internal class ScalingMethodProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "scaling-method";
        }

        public override short getId() {
            return 102;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        public ScalingMethodProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>width</code></b>
    * <p>Applies to all formatting objects that are not non-replaced inline
    * formatting objects, table-row-group, table-header, table-footer,
    * table-cell, or simple page masters. Specifies a suggested value for the
    * width of the content rectangle. This property is a simplified
    * shorthand to try to simplify its binding with XSLT.
    * <p>Type: Primitive.
    * <p>Datatype: Length | Percent | Automatic.
    * <p>Length datatype: width.
    * <p>Initial value: auto
    * <p>Length inherited: no.
    * <p>Percentages: refer to width of containing block.
    * <p>Media: all.
    */
    internal class WidthProperty : LengthPercentageAutoInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "width";
        }

        public override short getId() {
            return 108;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against width. For example, 50% of 500pt gives 250pt.
        /// </summary>
        public WidthProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>hyphenation-keep</code></b>
    * <p>Applies to fo:block. Specifies whether hyphenation is to be avoided in
    * the last line of a page, column, or other breaking environment. The
    * meaning of "page, column, or other breaking environment" is defined by
    * the area tree model (see Section 3)
    * <p>Type: Enumeration.
    * <p>Enumeration { auto | column | page }.
    * <p>Datatype: Keyword.
    * <p>Initial value: auto.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class HyphenationKeepProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "hyphenation-keep";
        }

        public override short getId() {
            // This class has no default override.
            return 103;
        }

        public override string getName() {
            return getPropertyName();
        }

        public HyphenationKeepProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>last-line-end-indent</code></b>
    * <p>Applies to fo:block-container and fo:block. Specifies an amount by which
    * the end of the last line is indented, in addition to any end indent
    * specified by start-indent.
    * <p>Datatype: Length or Percent.
    * <p>Length datatype: last-line-end-indent.
    * <p>Length initial value: 0pt.
    * <p>Length inherited: yes.
    * <p>Percentages: <block-level>: refer to width of nearest block-level
    * ancestor; <inline-level>: ?.
    * <p>Media: all.
    */
    internal class LastLineEndIndentProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "last-line-end-indent";
        }

        public override short getId() {
            return 104;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt. getDefault must return the same text.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Unlike the other indents, no percentage reference is passed here, so the base class
        /// decides it.
        /// </summary>
        public LastLineEndIndentProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>line-height</code></b>
    * <p>Applies to block containers, block, character, external graphic,
    * leader, instream foreign object, inline container. Specifies the
    * height of the line box for this object.
    * <p>Type: Compound.
    * <p>Datatype: space-optimum | space-minimum | space-maximum | precedence |
    * conditionality.
    * <p>space-optimum initial value: normal
    * <p>space-optimum inherited: yes
    * <p>space-optimum percentages: N/A
    * <p>space-minimum datatype: length | percentage | number | inherit.
    * <p>space-optimum datatype: normal | length | percentage | number | inherit
    * <p>space-optimum desc: height of the line box independent of the layout of
    * other chunks on the line or the formatting of the parent box.
    * <p>space-maximum datatype: length | percentage | number | inherit.
    * <p>space-maximum inherited: yes.
    * <p>space-maximum percentages: N/A .
    * <p>space-minimum inherited: yes.
    * <p>space-minimum percentages: N/A .
    * <p>space-conditionality datatype: discard | retain .
    * <p>space-conditionality initial value: retain
    * <p>space-conditionality inherited: yes
    * <p>space-conditionality percentages: N/A
    * <p>space-precedence datatype: number | force | auto.
    * <p>space-precedence initial value: auto
    * <p>space-precedence inherited: yes
    * <p>space-precedence percentages: N/A
    * <p>Percentages: refer to line-height of the nearget ancestor
    * <p>Media: all.
    */
    internal class LineHeightProperty : HandCodedLineHeightProperty {
        /**
        * @return The xsl:attribute name. 
        */
        public static string getPropertyName() {
            return "line-height";
        }

        public override short getId() {
            return 105;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as the keyword normal. Any conversion of it to a length is left to
            // HandCodedLineHeightProperty.
            setSpecified(rc, "normal");
        }

        public static string getDefault(RenderingContext rc) {
            return "normal";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against font size. For example, 120% of 10pt gives 12pt.
        /// </summary>
        public LineHeightProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.font_size) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>line-height-shift-adjustment</code></b>
    * <p>Applies to fo:block-container and fo:block. Specifies whether a vertical
    * shift will contribute to the determination of the height of a line.
    * <p>Type: Enumeration.
    * <p>Enumeration { consider-shifts | disregard-shifts }.
    * <p>Datatype: Keyword.
    * <p>Initial value: consider-shifts.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class LineHeightShiftAdjustmentProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "line-height-shift-adjustment";
        }

        public override short getId() {
            // This class has no default override.
            return 106;
        }

        public override string getName() {
            return getPropertyName();
        }

        public LineHeightShiftAdjustmentProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>line-stacking-strategy</code></b>
    * <p>Applies to fo:block-container and fo:block. Specifies the strategy used
    * for computing the height of line boxes.
    * <p>Type: Enumeration.
    * <p>Enumeration { line-height | font-height | max-height | grid-height }.
    * <p>Datatype: Keyword.
    * <p>Initial value: max-height.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class LineStackingStrategyProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "line-stacking-strategy";
        }

        public override short getId() {
            return 107;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as max-height, which is the keyword value here and not the max-height
            // attribute.
            setSpecified(rc, "max-height");
        }

        public static string getDefault(RenderingContext rc) {
            return "max-height";
        }

        public override string getName() {
            return getPropertyName();
        }

        public LineStackingStrategyProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>linefeed-treatment</code></b>
    * <p>Applies to fo:block, fo:character, fo:external-graphic. Specifies how
    * linefeeds are treated.
    * <p>Type: Enumeration.
    * <p>Enumeration { treat-as-space | preserve | ignore }.
    * <p>Datatype: Character.
    * <p>Initial value: treat-as-space.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class LinefeedTreatmentProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "linefeed-treatment";
        }

        public override short getId() {
            return 108;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as treat-as-space, the same keyword that getDefault returns.
            setSpecified(rc, "treat-as-space");
        }

        public static string getDefault(RenderingContext rc) {
            return "treat-as-space";
        }

        public override string getName() {
            return getPropertyName();
        }

        public LinefeedTreatmentProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>white-space-treatment</code></b>
    * <p>Applies to fo:block, fo:character, fo:leader. Determines how the
    * formatter deals with white space characters
    * <p>Type: Enumeration.
    * <p>Enumeration { ignore | preserve | ignore-if-surrounding-linefeed |
    * ignore-if-before-linefeed | ignore-if-after-linefeed }.
    * <p>Datatype: Keyword.
    * <p>Initial value: ignore-if-surrounding-linefeed.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class WhiteSpaceTreatmentProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "white-space-treatment";
        }

        public override short getId() {
            return 109;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as ignore-if-surrounding-linefeed, the same keyword that getDefault returns.
            setSpecified(rc, "ignore-if-surrounding-linefeed");
        }

        public static string getDefault(RenderingContext rc) {
            return "ignore-if-surrounding-linefeed";
        }

        public override string getName() {
            return getPropertyName();
        }

        public WhiteSpaceTreatmentProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-align</code></b>
    * <p>Applies to block-level elements, i.e. fo:block-container and
    * display-objects (block-level and inline-level fo:blocks, tables, table
    * parts, lists, etc.). Specifies the alignment of the inline-stacking
    * dimension within a line.
    * <p>Type: Enumeration.
    * <p>Enumeration { start | center | end | justify | inside | outside |
    * left | right }.
    * <p>Datatype: Keyword.
    * <p>Initial value: start.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class TextAlignProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-align";
        }

        public override short getId() {
            return 110;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as start, the same keyword that getDefault returns.
            setSpecified(rc, "start");
        }

        public static string getDefault(RenderingContext rc) {
            return "start";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextAlignProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-align-last</code></b>
    * <p>Applies to block-level and non-replaced inline-level elements. Specifies
    * the alignment of the last line in a paragraph.
    * <p>Type: Enumeration.
    * <p>Enumeration { relative | start | center | end | justify | inside |
    * outside | left | right }.
    * <p>Datatype: Keyword.
    * <p>Initial value: relative.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class TextAlignLastProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-align-last";
        }

        public override short getId() {
            return 111;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as relative, the same keyword that getDefault returns.
            setSpecified(rc, "relative");
        }

        public static string getDefault(RenderingContext rc) {
            return "relative";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextAlignLastProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-indent</code></b>
    * <p>Applies to block-level elements, excluding table-column-objects. Gives
    * the horizontal indentation of the text in a block.
    * <p>Type: Primitive.
    * <p>Primitive: Automatic length percent.
    * <p>Datatype: Length | Percent | Inherit.
    * <p>Initial value: 0.
    * <p>Inherited: yes.
    * <p>Percentages: refer to width.
    * <p>Media: all.
    */
    internal class TextIndentProperty : LengthPercentageInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-indent";
        }

        public override short getId() {
            return 112;
        }

        public override void initialise(RenderingContext rc) {
            // Starts at 0pt, with the unit included so the value parses as a length.
            setSpecified(rc, "0pt");
        }

        public static string getDefault(RenderingContext rc) {
            return "0pt";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Percentages resolve against width. For example, 10% of 360pt gives 36pt.
        /// </summary>
        public TextIndentProperty(RenderingContext rc) : base(rc, ibex4.constants.ePercentRefersTo.width) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>white-space-collapse</code></b>
    * <p>Applies to flow objects fo:block, fo:character, fo:leader. Determines
    * whether white space characters immediately succeeding another white
    * space character are collapsed or preserved.
    * <p>Type: Enumeration.
    * <p>Enumeration { true | false }.
    * <p>Datatype: Boolean.
    * <p>Initial value: true.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class WhiteSpaceCollapseProperty : BoolProperty {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "white-space-collapse";
        }

        public override short getId() {
            return 113;
        }

        public override void initialise(RenderingContext rc) {
            // Given as the text "true". BoolProperty performs the conversion to a boolean.
            setSpecified(rc, "true");
        }

        public static string getDefault(RenderingContext rc) {
            return "true";
        }

        public override string getName() {
            return getPropertyName();
        }

        /// <summary>
        /// Only the context is passed to BoolProperty.
        /// </summary>
        public WhiteSpaceCollapseProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>wrap-option</code></b>
    * <p>Applies to fo:character fo:leader and fo:inline-container. Specifies
    * whether lines are to be wrapped when they overflow the area into which
    * they are being placed.
    * <p>Type: Enumeration.
    * <p>Enumeration { no-wrap | wrap }.
    * <p>Datatype: Keyword.
    * <p>Initial value: wrap.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class WrapOptionProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "wrap-option";
        }

        public override short getId() {
            return 114;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as wrap, the same keyword that getDefault returns.
            setSpecified(rc, "wrap");
        }

        public static string getDefault(RenderingContext rc) {
            return "wrap";
        }

        public override string getName() {
            return getPropertyName();
        }

        public WrapOptionProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>character</code></b>
    * <p>Applies to fo:character. Specifies the character that is to be mapped.
    * If the property is a character but no marker, the character includes
    * required attributes.
    * <p>Type: Primitive.
    * <p>Datatype: Character.
    * <p>Initial value: U+0000.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class CharacterProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "character";
        }

        public override short getId() {
            // This class has no default override.
            return 115;
        }

        public override string getName() {
            return getPropertyName();
        }

        public CharacterProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>letter-spacing</code></b>
    * <p>Applies to all elements. Determines the spacing between characters. A
    * value of normal indicates that the spacing is to be determined by
    * justification.
    * <p>Type: Primitive.
    * <p>Datatype: Length | Normal | Inherit.
    * <p>Initial value: normal.
    * <p>Inherited: yes.
    * <p>Percentages: refer to width of nominal font size.
    * <p>Media: all.
    */
    internal class LetterSpacingProperty : NormalLengthSpaceInherit {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "letter-spacing";
        }

        public override short getId() {
            return 116;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as normal, which NormalLengthSpaceInherit accepts alongside lengths.
            setSpecified(rc, "normal");
        }

        public static string getDefault(RenderingContext rc) {
            return "normal";
        }

        public override string getName() {
            return getPropertyName();
        }

        public LetterSpacingProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>suppress-at-line-break</code></b>
    * <p>Applies to fo:character fo:leader and fo:inline . Specifies whether the
    * inline object is to be suppressed at a line break obtained from a
    * user-agent's generated auto line breaking.
    * <p>Type: Enumeration.
    * <p>Enumeration { auto | suppress }.
    * <p>Datatype: Keyword.
    * <p>Initial value: auto.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: all.
    */
    internal class SuppressAtLineBreakProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "suppress-at-line-break";
        }

        public override short getId() {
            return 117;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as auto, the same keyword that getDefault returns.
            setSpecified(rc, "auto");
        }

        public static string getDefault(RenderingContext rc) {
            return "auto";
        }

        public override string getName() {
            return getPropertyName();
        }

        public SuppressAtLineBreakProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-decoration-underline</code></b>
    * <p>Applies to all elements. Specifies the underlining of text. The color is
    * the same as the text content property. The value "none" can be used to
    * determine that there should be no underlining
    * <p>Type: Primitive.
    * <p>Datatype: Space-separated list ("underline" | "none").
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: visual.
    */
    internal class TextDecorationUnderlineProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-decoration-underline";
        }

        public override short getId() {
            return 118;
        }

        public override void initialise(RenderingContext rc) {
            // initialise and getDefault pass the same text. The overline and line-through
            // attributes follow the same pattern.
            setSpecified(rc, "");
        }

        public static string getDefault(RenderingContext rc) {
            return "";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextDecorationUnderlineProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-decoration-overline</code></b>
    * <p>Applies to all elements. Specifies the overlining of text. The color is
    * the same as the text content property. The value "none" can be used to
    * determine that there should be no overlining
    * <p>Type: Primitive.
    * <p>Datatype: Space-separated list ("overline" | "none").
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: visual.
    */
    internal class TextDecorationOverlineProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-decoration-overline";
        }

        public override short getId() {
            return 119;
        }

        public override void initialise(RenderingContext rc) {
            // Matches the text that getDefault returns.
            setSpecified(rc, "");
        }

        public static string getDefault(RenderingContext rc) {
            return "";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextDecorationOverlineProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-decoration-line-through</code></b>
    * <p>Applies to all elements. Specifies the line-through of text. The color
    * is the same as the text content property. The value "none" can be used
    * to determine that there should be no line-through.
    * <p>Type: Primitive.
    * <p>Datatype: Space-separated list ("line-through" | "none").
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: N/A.
    * <p>Media: visual.
    */
    internal class TextDecorationLineThroughProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-decoration-line-through";
        }

        public override short getId() {
            return 120;
        }

        public override void initialise(RenderingContext rc) {
            // Matches the text that getDefault returns.
            setSpecified(rc, "");
        }

        public static string getDefault(RenderingContext rc) {
            return "";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextDecorationLineThroughProperty(RenderingContext rc) : base(rc) {
        }


    }

}




namespace ibex4.properties.generated {
using ibex4.exceptions;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.renderer;
    /**
    * <b><code>text-shadow</code></b>
    * <p>Applies to all elements. A list of white-space-separated shadow effects
    * to be applied to the text of the element.
    * <p>Type: Primitive.
    * <p>Datatype: List.
    * <p>Initial value: none.
    * <p>Inherited: yes.
    * <p>Percentages: refer to width of nominal font size.
    * <p>Media: visual.
    */
    internal class TextShadowProperty : Property {
        /**
        * @return The xsl:attribute name.
        */
        public static string getPropertyName() {
            return "text-shadow";
        }

        public override short getId() {
            return 121;
        }

        public override void initialise(RenderingContext rc) {
            // Starts as none, the same keyword that getDefault returns.
            setSpecified(rc, "none");
        }

        public static string getDefault(RenderingContext rc) {
            return "none";
        }

        public override string getName() {
            return getPropertyName();
        }

        public TextShadowProperty(RenderingContext rc) : base(rc) {
        }


    }

}
