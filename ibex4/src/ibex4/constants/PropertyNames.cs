/*
 * Maps each property constant to its lowercase, hyphen-separated name string, so code can name a
 * property by identifier instead of by literal. Thirteen values carry an "ibex:" prefix: the four
 * bleed widths, the four trim widths, the three overprint settings, and the combined
 * "ibex:bleed-width" and "ibex:trim-width". IBEX_WARNING_ON_OVERFLOW is different: its value
 * starts with "ibex-" and has no colon. The generated property classes return these same strings
 * from getPropertyName as their own literals and do not read these constants. Changing a value
 * here therefore leaves the matching property class unchanged.
 */
namespace ibex4.constants {
/**
 * <p>
 * This class defines all of the Property Names.
 * </p>
 */
  
internal class PropertyNames {

    /// <summary>
    /// Every name is declared in this single const statement, so each value is a compile-time
    /// constant that is copied into the code that uses it. The class is internal, so the public
    /// modifier makes these names visible only inside this assembly. The per-side and per-aspect
    /// names come first, such as "border-top-width" and "padding-left". After "ibex:overprint-mode"
    /// come the combined names such as "background", "border", "font", "margin" and "padding", and
    /// the list ends with the two combined ibex width names.
    /// </summary>
    public const string 
    
    SOURCE_DOCUMENT = "source-document",
    
    ROLE = "role",
    
    ABSOLUTE_POSITION = "absolute-position",
    
    TOP = "top",
    
    RIGHT = "right",
    
    BOTTOM = "bottom",
    
    LEFT = "left",
    
    AZIMUTH = "azimuth",
    
    CUE_AFTER = "cue-after",
    
    CUE_BEFORE = "cue-before",
    
    ELEVATION = "elevation",
    
    PAUSE_AFTER = "pause-after",
    
    PAUSE_BEFORE = "pause-before",
    
    PITCH = "pitch",
    
    PITCH_RANGE = "pitch-range",
    
    PLAY_DURING = "play-during",
    
    RICHNESS = "richness",
    
    SPEAK = "speak",
    
    SPEAK_HEADER = "speak-header",
    
    SPEAK_NUMERAL = "speak-numeral",
    
    SPEAK_PUNCTUATION = "speak-punctuation",
    
    SPEAK_RATE = "speak-rate",
    
    STRESS = "stress",
    
    VOICE_FAMILY = "voice-family",
    
    VOLUME = "volume",
    
    BACKGROUND_ATTACHMENT = "background-attachment",
    
    BACKGROUND_COLOR = "background-color",
    
    BACKGROUND_IMAGE = "background-image",
    
    BACKGROUND_REPEAT = "background-repeat",
    
    BACKGROUND_POSITION_HORIZONTAL = "background-position-horizontal",
    
    BACKGROUND_POSITION_VERTICAL = "background-position-vertical",
    
    BORDER_BEFORE_COLOR = "border-before-color",
    
    BORDER_BEFORE_STYLE = "border-before-style",
    
    BORDER_BEFORE_WIDTH = "border-before-width",
    
    BORDER_AFTER_COLOR = "border-after-color",
    
    BORDER_AFTER_STYLE = "border-after-style",
    
    BORDER_AFTER_WIDTH = "border-after-width",
    
    BORDER_START_COLOR = "border-start-color",
    
    BORDER_START_STYLE = "border-start-style",
    
    BORDER_START_WIDTH = "border-start-width",
    
    BORDER_END_COLOR = "border-end-color",
    
    BORDER_END_STYLE = "border-end-style",
    
    BORDER_END_WIDTH = "border-end-width",
    
    BORDER_TOP_COLOR = "border-top-color",
    
    BORDER_TOP_STYLE = "border-top-style",
    
    BORDER_TOP_WIDTH = "border-top-width",
    
    BORDER_BOTTOM_COLOR = "border-bottom-color",
    
    BORDER_BOTTOM_STYLE = "border-bottom-style",
    
    BORDER_BOTTOM_WIDTH = "border-bottom-width",
    
    BORDER_LEFT_COLOR = "border-left-color",
    
    BORDER_LEFT_STYLE = "border-left-style",
    
    BORDER_LEFT_WIDTH = "border-left-width",
    
    BORDER_RIGHT_COLOR = "border-right-color",
    
    BORDER_RIGHT_STYLE = "border-right-style",
    
    BORDER_RIGHT_WIDTH = "border-right-width",
    
    PADDING_BEFORE = "padding-before",
    
    PADDING_AFTER = "padding-after",
    
    PADDING_START = "padding-start",
    
    PADDING_END = "padding-end",
    
    PADDING_TOP = "padding-top",
    
    PADDING_BOTTOM = "padding-bottom",
    
    PADDING_LEFT = "padding-left",
    
    PADDING_RIGHT = "padding-right",
    
    FONT_FAMILY = "font-family",
    
    FONT_SELECTION_STRATEGY = "font-selection-strategy",
    
    FONT_SIZE = "font-size",
    
    FONT_STRETCH = "font-stretch",
    
    FONT_SIZE_ADJUST = "font-size-adjust",
    
    FONT_STYLE = "font-style",
    
    FONT_VARIANT = "font-variant",
    
    FONT_WEIGHT = "font-weight",
    
    COUNTRY = "country",
    
    LANGUAGE = "language",
    
    SCRIPT = "script",
    
    HYPHENATE = "hyphenate",
    
    HYPHENATION_CHARACTER = "hyphenation-character",
    
    HYPHENATION_PUSH_CHARACTER_COUNT = "hyphenation-push-character-count",
    
    HYPHENATION_REMAIN_CHARACTER_COUNT = "hyphenation-remain-character-count",
    
    HYPHENATION_LADDER_COUNT = "hyphenation-ladder-count",
    
    MARGIN_TOP = "margin-top",
    
    MARGIN_BOTTOM = "margin-bottom",
    
    MARGIN_LEFT = "margin-left",
    
    MARGIN_RIGHT = "margin-right",
    
    SPACE_BEFORE = "space-before",
    
    SPACE_AFTER = "space-after",
    
    START_INDENT = "start-indent",
    
    END_INDENT = "end-indent",
    
    SPACE_END = "space-end",
    
    SPACE_START = "space-start",
    
    RELATIVE_POSITION = "relative-position",
    
    ALIGNMENT_ADJUST = "alignment-adjust",
    
    ALIGNMENT_BASELINE = "alignment-baseline",
    
    BASELINE_SHIFT = "baseline-shift",
    
    DISPLAY_ALIGN = "display-align",
    
    DOMINANT_BASELINE = "dominant-baseline",
    
    RELATIVE_ALIGN = "relative-align",
    
    BLOCK_PROGRESSION_DIMENSION = "block-progression-dimension",
    
    CONTENT_HEIGHT = "content-height",
    
    CONTENT_WIDTH = "content-width",
    
    HEIGHT = "height",
    
    INLINE_PROGRESSION_DIMENSION = "inline-progression-dimension",
    
    MAX_HEIGHT = "max-height",
    
    MAX_WIDTH = "max-width",
    
    MIN_HEIGHT = "min-height",
    
    MIN_WIDTH = "min-width",
    
    SCALING = "scaling",
    
    SCALING_METHOD = "scaling-method",
    
    WIDTH = "width",
    
    HYPHENATION_KEEP = "hyphenation-keep",
    
    LAST_LINE_END_INDENT = "last-line-end-indent",
    
    LINE_HEIGHT = "line-height",
    
    LINE_HEIGHT_SHIFT_ADJUSTMENT = "line-height-shift-adjustment",
    
    LINE_STACKING_STRATEGY = "line-stacking-strategy",
    
    LINEFEED_TREATMENT = "linefeed-treatment",
    
    WHITE_SPACE_TREATMENT = "white-space-treatment",
    
    TEXT_ALIGN = "text-align",
    
    TEXT_ALIGN_LAST = "text-align-last",
    
    TEXT_INDENT = "text-indent",
    
    WHITE_SPACE_COLLAPSE = "white-space-collapse",
    
    WRAP_OPTION = "wrap-option",
    
    CHARACTER = "character",
    
    LETTER_SPACING = "letter-spacing",
    
    SUPPRESS_AT_LINE_BREAK = "suppress-at-line-break",
    
    TEXT_DECORATION_UNDERLINE = "text-decoration-underline",
    
    TEXT_DECORATION_OVERLINE = "text-decoration-overline",
    
    TEXT_DECORATION_LINE_THROUGH = "text-decoration-line-through",
    
    TEXT_SHADOW = "text-shadow",
    
    TEXT_TRANSFORM = "text-transform",
    
    TREAT_AS_WORD_SPACE = "treat-as-word-space",
    
    WORD_SPACING = "word-spacing",
    
    COLOR = "color",
    
    COLOR_PROFILE_NAME = "color-profile-name",
    
    RENDERING_INTENT = "rendering-intent",
    
    CLEAR = "clear",
    
    FLOAT = "float",
    
    INTRUSION_DISPLACE = "intrusion-displace",
    
    BREAK_AFTER = "break-after",
    
    BREAK_BEFORE = "break-before",
    
    KEEP_TOGETHER = "keep-together",
    
    KEEP_WITH_NEXT = "keep-with-next",
    
    KEEP_WITH_PREVIOUS = "keep-with-previous",
    
    ORPHANS = "orphans",
    
    WIDOWS = "widows",
    
    CLIP = "clip",
    
    OVERFLOW = "overflow",
    
    REFERENCE_ORIENTATION = "reference-orientation",
    
    SPAN = "span",
    
    LEADER_ALIGNMENT = "leader-alignment",
    
    LEADER_PATTERN = "leader-pattern",
    
    LEADER_PATTERN_WIDTH = "leader-pattern-width",
    
    LEADER_LENGTH = "leader-length",
    
    RULE_STYLE = "rule-style",
    
    RULE_THICKNESS = "rule-thickness",
    
    ACTIVE_STATE = "active-state",
    
    AUTO_RESTORE = "auto-restore",
    
    CASE_NAME = "case-name",
    
    CASE_TITLE = "case-title",
    
    DESTINATION_PLACEMENT_OFFSET = "destination-placement-offset",
    
    EXTERNAL_DESTINATION = "external-destination",
    
    INDICATE_DESTINATION = "indicate-destination",
    
    INTERNAL_DESTINATION = "internal-destination",
    
    SHOW_DESTINATION = "show-destination",
    
    STARTING_STATE = "starting-state",
    
    SWITCH_TO = "switch-to",
    
    TARGET_PRESENTATION_CONTEXT = "target-presentation-context",
    
    TARGET_PROCESSING_CONTEXT = "target-processing-context",
    
    TARGET_STYLESHEET = "target-stylesheet",
    
    MARKER_CLASS_NAME = "marker-class-name",
    
    RETRIEVE_CLASS_NAME = "retrieve-class-name",
    
    RETRIEVE_POSITION = "retrieve-position",
    
    RETRIEVE_BOUNDARY = "retrieve-boundary",
    
    RETRIEVE_POSITION_WITHIN_TABLE = "retrieve-position-within-table",
    
    RETRIEVE_BOUNDARY_WITHIN_TABLE = "retrieve-boundary-within-table",
    
    FORMAT = "format",
    
    GROUPING_SEPARATOR = "grouping-separator",
    
    GROUPING_SIZE = "grouping-size",
    
    LETTER_VALUE = "letter-value",
    
    BLANK_OR_NOT_BLANK = "blank-or-not-blank",
    
    COLUMN_COUNT = "column-count",
    
    COLUMN_GAP = "column-gap",
    
    EXTENT = "extent",
    
    FLOW_NAME = "flow-name",
    
    FORCE_PAGE_COUNT = "force-page-count",
    
    INITIAL_PAGE_NUMBER = "initial-page-number",
    
    MASTER_NAME = "master-name",
    
    MASTER_REFERENCE = "master-reference",
    
    MAXIMUM_REPEATS = "maximum-repeats",
    
    MEDIA_USAGE = "media-usage",
    
    ODD_OR_EVEN = "odd-or-even",
    
    PAGE_HEIGHT = "page-height",
    
    PAGE_POSITION = "page-position",
    
    PAGE_WIDTH = "page-width",
    
    PRECEDENCE = "precedence",
    
    REGION_NAME = "region-name",
    
    BORDER_AFTER_PRECEDENCE = "border-after-precedence",
    
    BORDER_BEFORE_PRECEDENCE = "border-before-precedence",
    
    BORDER_COLLAPSE = "border-collapse",
    
    BORDER_END_PRECEDENCE = "border-end-precedence",
    
    BORDER_SEPARATION = "border-separation",
    
    BORDER_START_PRECEDENCE = "border-start-precedence",
    
    CAPTION_SIDE = "caption-side",
    
    COLUMN_NUMBER = "column-number",
    
    COLUMN_WIDTH = "column-width",
    
    EMPTY_CELLS = "empty-cells",
    
    ENDS_ROW = "ends-row",
    
    NUMBER_COLUMNS_REPEATED = "number-columns-repeated",
    
    NUMBER_COLUMNS_SPANNED = "number-columns-spanned",
    
    STARTS_ROW = "starts-row",
    
    NUMBER_ROWS_SPANNED = "number-rows-spanned",
    
    TABLE_LAYOUT = "table-layout",
    
    TABLE_OMIT_FOOTER_AT_BREAK = "table-omit-footer-at-break",
    
    TABLE_OMIT_HEADER_AT_BREAK = "table-omit-header-at-break",
    
    DIRECTION = "direction",
    
    GLYPH_ORIENTATION_HORIZONTAL = "glyph-orientation-horizontal",
    
    GLYPH_ORIENTATION_VERTICAL = "glyph-orientation-vertical",
    
    TEXT_ALTITUDE = "text-altitude",
    
    TEXT_DEPTH = "text-depth",
    
    UNICODE_BIDI = "unicode-bidi",
    
    WRITING_MODE = "writing-mode",
    
    CONTENT_TYPE = "content-type",
    
    ID = "id",
    
    INDEX_KEY = "index-key",
    
    REF_INDEX_KEY = "ref-index-key",
    
    PROVISIONAL_LABEL_SEPARATION = "provisional-label-separation",
    
    PROVISIONAL_DISTANCE_BETWEEN_STARTS = "provisional-distance-between-starts",
    
    REF_ID = "ref-id",
    
    SCORE_SPACES = "score-spaces",
    
    SRC = "src",
    
    VISIBILITY = "visibility",
    
    Z_INDEX = "z-index",
    
    SPACE_MINIMUM = "space-minimum",
    
    SPACE_MAXIMUM = "space-maximum",
    
    SPACE_OPTIMUM = "space-optimum",
    
    SPACE_RETAIN = "space-retain",
    
    SPACE_PRECEDENCE = "space-precedence",
    
    LENGTH_CONDITIONAL_CONDITIONALITY = "length-conditional-conditionality",
    
    INLINE_PROGRESSION_DIRECTION = "inline-progression-direction",
    
    BLOCK_PROGRESSION_DIRECTION = "block-progression-direction",
    
    SUBJECT = "subject",
    
    AUTHOR = "author",
    
    KEYWORDS = "keywords",
    
    TITLE = "title",
    
    CREATOR = "creator",
    
    PAGE_MODE = "page-mode",
    
    DPI = "dpi",
    
    OPEN = "open",
    
    KERN = "kern",
    
    COUNTER_NAME = "counter-name",
    
    COUNTER_POST_INCREMENT = "counter-post-increment",
    
    COUNTER_PRE_INCREMENT = "counter-pre-increment",
    
    COUNTER_INITIAL_VALUE = "counter-initial-value",
    
    RANGE_MINIMUM = "range-minimum",
    
    RANGE_MAXIMUM = "range-maximum",
    
    RANGE_OPTIMUM = "range-optimum",
    
    BSEP_BLOCK_PROGRESSION_DIRECTION = "bsep-block-progression-direction",
    
    BSEP_INLINE_PROGRESSION_DIRECTION = "bsep-inline-progression-direction",
    
    IBEX_WARNING_ON_OVERFLOW = "ibex-warning-on-overflow",
    
    IBEX_BLEED_TOP_WIDTH = "ibex:bleed-top-width",
    
    IBEX_BLEED_LEFT_WIDTH = "ibex:bleed-left-width",
    
    IBEX_BLEED_BOTTOM_WIDTH = "ibex:bleed-bottom-width",
    
    IBEX_BLEED_RIGHT_WIDTH = "ibex:bleed-right-width",
    
    IBEX_TRIM_TOP_WIDTH = "ibex:trim-top-width",
    
    IBEX_TRIM_LEFT_WIDTH = "ibex:trim-left-width",
    
    IBEX_TRIM_BOTTOM_WIDTH = "ibex:trim-bottom-width",
    
    IBEX_TRIM_RIGHT_WIDTH = "ibex:trim-right-width",
    
    IBEX_OVERPRINT_STROKING = "ibex:overprint-stroking",
    
    IBEX_OVERPRINT_NONSTROKING = "ibex:overprint-nonstroking",
    
    IBEX_OVERPRINT_MODE = "ibex:overprint-mode",
    
    BACKGROUND = "background",
    
    BACKGROUND_POSITION = "background-position",
    
    BORDER = "border",
    
    BORDER_BOTTOM = "border-bottom",
    
    BORDER_COLOR = "border-color",
    
    BORDER_LEFT = "border-left",
    
    BORDER_RIGHT = "border-right",
    
    BORDER_STYLE = "border-style",
    
    BORDER_SPACING = "border-spacing",
    
    BORDER_TOP = "border-top",
    
    BORDER_WIDTH = "border-width",
    
    TEXT_DECORATION = "text-decoration",
    
    FONT = "font",
    
    MARGIN = "margin",
    
    PADDING = "padding",
    
    PAGE_BREAK_AFTER = "page-break-after",
    
    PAGE_BREAK_BEFORE = "page-break-before",
    
    PAGE_BREAK_INSIDE = "page-break-inside",
    
    POSITION = "position",
    
    SIZE = "size",
    
    VERTICAL_ALIGN = "vertical-align",
    
    WHITE_SPACE = "white-space",
    
    IBEX_BLEED_WIDTH = "ibex:bleed-width",
    
    IBEX_TRIM_WIDTH = "ibex:trim-width";

}

}
