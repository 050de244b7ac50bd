/*
 * Builds fixed lookup tables that turn XSL-FO attribute names into small integer ids and back.
 * Alongside them it keeps per-id flag arrays that other code can index directly by id. Every table
 * is static and is filled once by the static constructor. The constructor first allocates each
 * array at length MAX and then registers each attribute in turn: the name-to-id map entry, the
 * names entry, and whichever flags apply. For attributes that depend on writing mode it also
 * records, in lrtb and rltb, the absolute attribute each one resolves to. Ids run from 1 to MAX -
 * 1, and slot 0 is never used.
 */
using xslfo.collections;

namespace xslfo.constants
{
    /// <summary> 
    /// XSL Formatting Objects
    /// 
    /// Constant Ids to attributes
    /// </summary>
    class Ids
    {

        /// <summary>
        /// Inherit value can be applied
        /// </summary>
        public static bool[] allowsInherit;

        /// <summary>
        /// Set true in the constructor for exactly three ids: EXTERNAL_DESTINATION,
        /// INTERNAL_DESTINATION and ID. It is the only flag these three receive, so none of them is
        /// inherited, allowsInherit or shared. Every other slot keeps the default false.
        /// </summary>
        public static bool[] appendEvenIfNotInherited;

        /// <summary>
        /// A per-id flag set independently of the two inheritance flags. FONT_STRETCH, for example,
        /// is shared without being inherited, while FONT_SIZE is inherited and cached but not
        /// shared. None of the shorthand ids from BACKGROUND to WHITE_SPACE (231 to 252) is marked
        /// shared.
        /// </summary>
        public static bool[] shared;

        /// <summary>
        /// The length of every per-id array, one more than the highest id, IBEX_OVERPRINT_MODE
        /// (304). The last valid index is therefore 304, and index 0 is allocated but never
        /// registered. To add an attribute, add a constant, raise MAX so the new id stays below it,
        /// and register the attribute in the constructor. An id equal to or above MAX makes the
        /// constructor throw IndexOutOfRangeException. The runtime then reports
        /// TypeInitializationException on every later use of the class's static fields.
        /// </summary>
        public const short MAX = 305;

        /// <summary>
        /// The reverse of nameToId: names[id] holds the exact string registered for that id. For
        /// example, names[TOP] is "top" and names[IBEX_TRIM_WIDTH] is "ibex:trim-width". Slot 0
        /// stays null because no attribute uses id 0, and the constructor fills every slot from 1
        /// to 304. Indexing with a value outside 0 to 304 throws IndexOutOfRangeException.
        /// </summary>
        public static string[] names;

        /// <summary>
        /// Maps an attribute name to its id, with one entry per registered attribute. Keys are bare
        /// lowercase hyphenated names with no namespace prefix, except for the thirteen ids from
        /// IBEX_BLEED_TOP_WIDTH to IBEX_OVERPRINT_MODE. Their keys carry a literal "ibex:" prefix,
        /// so a lookup must include that prefix to find them. The stored values are the short
        /// constants declared in this class.
        /// </summary>
        public static GenericMap nameToId;

        /// <summary>
        /// for attributes with conditionality only
        /// </summary>
        public static bool[] cached;

        /// <summary>
        /// Inherit can be the values
        /// </summary>
        public static bool[] inherited;

        /// <summary>
        /// LeftToRight TopToBottom (lrtb)
        /// </summary>
        public static short[] lrtb;

        /// <summary>
        /// True for eighteen ids: the twelve border before, after, start and end color, style and
        /// width ids; the four padding before, after, start and end ids; and the block and inline
        /// progression dimension ids. These are the only ids the constructor gives a nonzero lrtb
        /// and rltb entry. For any other id, both direction arrays read 0.
        /// </summary>
        public static bool[] relative;

        /// <summary>
        /// RightToLeft TopToBottom (rltb)
        /// </summary>
        public static short[] rltb;

        /// <summary>
        /// We use the following constants for efficiency. It is faster to access
        /// and array using a number than a string.
        /// Ex: attributes["fo:source-document"] 
        /// is slower than
        /// attributes[Ids.SOURCE_DOCUMENT]
        /// </summary>
        public const short SOURCE_DOCUMENT = 1;

        /// <summary>
        /// Ids are consecutive from SOURCE_DOCUMENT = 1 up to IBEX_OVERPRINT_MODE = 304, with no
        /// gaps or repeats. No attribute uses 0, which is also the default of every short slot in
        /// lrtb and rltb, so a 0 read from those arrays is never a real id. These are const fields,
        /// so the compiler copies their values into calling code. Reading them alone therefore does
        /// not run the static constructor.
        /// </summary>
        public const short ROLE = 2;

        /// <summary>
        /// ABSOLUTE_POSITION and the four offsets TOP, RIGHT, BOTTOM and LEFT are registered with
        /// both allowsInherit and shared set. None of them is relative, and none has a direction
        /// mapping.
        /// </summary>
        public const short ABSOLUTE_POSITION = 3;

        public const short TOP = 4;

        public const short RIGHT = 5;

        public const short BOTTOM = 6;

        public const short LEFT = 7;

        // aural
        public const short AZIMUTH = 8;

        /// <summary>
        /// The aural ids from AZIMUTH to VOLUME (8 to 25) are registered with a name only. No flag
        /// array or direction map is set for any of them, so all their slots keep false or 0.
        /// </summary>
        public const short CUE_AFTER = 9;

        public const short CUE_BEFORE = 10;

        public const short ELEVATION = 11;

        public const short PAUSE_AFTER = 12;

        public const short PAUSE_BEFORE = 13;

        public const short PITCH = 14;

        public const short PITCH_RANGE = 15;

        public const short PLAY_DURING = 16;

        public const short RICHNESS = 17;

        public const short SPEAK = 18;

        public const short SPEAK_HEADER = 19;

        public const short SPEAK_NUMERAL = 20;

        public const short SPEAK_PUNCTUATION = 21;

        public const short SPEAK_RATE = 22;

        public const short STRESS = 23;

        public const short VOICE_FAMILY = 24;

        public const short VOLUME = 25;

        /// <summary>
        /// The six background ids 26 to 31 each get allowsInherit and shared and nothing else. The
        /// BACKGROUND and BACKGROUND_POSITION shorthands at 231 and 232 are separate ids with no
        /// flags at all.
        /// </summary>
        public const short BACKGROUND_ATTACHMENT = 26;

        public const short BACKGROUND_COLOR = 27;

        public const short BACKGROUND_IMAGE = 28;

        public const short BACKGROUND_REPEAT = 29;

        public const short BACKGROUND_POSITION_HORIZONTAL = 30;

        public const short BACKGROUND_POSITION_VERTICAL = 31;

        /// <summary>
        /// The twelve relative border ids 32 to 43 come in before, after, start, end order, each as
        /// color, style, width. This matches the order of the absolute top, bottom, left, right
        /// group at 44 to 55. As a result, lrtb maps each of them to its own id plus 12; for
        /// example, BORDER_START_WIDTH 40 goes to BORDER_LEFT_WIDTH 52. The constructor stores
        /// every pair by name rather than computing the offset.
        /// </summary>
        public const short BORDER_BEFORE_COLOR = 32;

        public const short BORDER_BEFORE_STYLE = 33;

        public const short BORDER_BEFORE_WIDTH = 34;

        public const short BORDER_AFTER_COLOR = 35;

        public const short BORDER_AFTER_STYLE = 36;

        public const short BORDER_AFTER_WIDTH = 37;

        public const short BORDER_START_COLOR = 38;

        public const short BORDER_START_STYLE = 39;

        public const short BORDER_START_WIDTH = 40;

        public const short BORDER_END_COLOR = 41;

        public const short BORDER_END_STYLE = 42;

        public const short BORDER_END_WIDTH = 43;

        /// <summary>
        /// The absolute border ids 44 to 55 are not relative and have no direction mapping of their
        /// own; they are the targets of the lrtb and rltb entries for ids 32 to 43. Each has
        /// allowsInherit. The style and width ids are also shared, while the three-sided color ids
        /// are not.
        /// </summary>
        public const short BORDER_TOP_COLOR = 44;

        public const short BORDER_TOP_STYLE = 45;

        public const short BORDER_TOP_WIDTH = 46;

        public const short BORDER_BOTTOM_COLOR = 47;

        public const short BORDER_BOTTOM_STYLE = 48;

        public const short BORDER_BOTTOM_WIDTH = 49;

        public const short BORDER_LEFT_COLOR = 50;

        public const short BORDER_LEFT_STYLE = 51;

        public const short BORDER_LEFT_WIDTH = 52;

        public const short BORDER_RIGHT_COLOR = 53;

        public const short BORDER_RIGHT_STYLE = 54;

        public const short BORDER_RIGHT_WIDTH = 55;

        /// <summary>
        /// Under lrtb, the relative padding ids 56 to 59 map to their own id plus 4: PADDING_BEFORE
        /// 56 goes to PADDING_TOP 60, and PADDING_START 58 goes to PADDING_LEFT 62. Under rltb,
        /// before and after map the same way, but start and end swap: PADDING_START goes to
        /// PADDING_RIGHT 63 and PADDING_END to PADDING_LEFT 62.
        /// </summary>
        public const short PADDING_BEFORE = 56;

        public const short PADDING_AFTER = 57;

        public const short PADDING_START = 58;

        public const short PADDING_END = 59;

        public const short PADDING_TOP = 60;

        public const short PADDING_BOTTOM = 61;

        public const short PADDING_LEFT = 62;

        public const short PADDING_RIGHT = 63;

        /// <summary>
        /// Among the font ids 64 to 71, FONT_FAMILY and FONT_SIZE are the two also marked cached.
        /// FONT_SIZE is the one inherited font id that is not shared. FONT_STRETCH and
        /// FONT_SIZE_ADJUST are shared only, and the selection strategy, style, variant and weight
        /// ids are inherited, allowsInherit and shared.
        /// </summary>
        public const short FONT_FAMILY = 64;

        public const short FONT_SELECTION_STRATEGY = 65;

        public const short FONT_SIZE = 66;

        public const short FONT_STRETCH = 67;

        public const short FONT_SIZE_ADJUST = 68;

        public const short FONT_STYLE = 69;

        public const short FONT_VARIANT = 70;

        public const short FONT_WEIGHT = 71;

        /// <summary>
        /// COUNTRY, LANGUAGE and SCRIPT are registered as shared only, without either inheritance
        /// flag.
        /// </summary>
        public const short COUNTRY = 72;

        public const short LANGUAGE = 73;

        public const short SCRIPT = 74;

        /// <summary>
        /// HYPHENATE has a name and no flags. The four hyphenation character and count ids 76 to 79
        /// are inherited and allowsInherit but not shared.
        /// </summary>
        public const short HYPHENATE = 75;

        public const short HYPHENATION_CHARACTER = 76;

        public const short HYPHENATION_PUSH_CHARACTER_COUNT = 77;

        public const short HYPHENATION_REMAIN_CHARACTER_COUNT = 78;

        public const short HYPHENATION_LADDER_COUNT = 79;

        /// <summary>
        /// Only the absolute margins have ids in this class. MARGIN_TOP to MARGIN_RIGHT are
        /// allowsInherit and shared and carry no direction mapping, unlike the padding and border
        /// groups.
        /// </summary>
        public const short MARGIN_TOP = 80;

        public const short MARGIN_BOTTOM = 81;

        public const short MARGIN_LEFT = 82;

        public const short MARGIN_RIGHT = 83;

        /// <summary>
        /// SPACE_BEFORE, SPACE_AFTER, SPACE_END and SPACE_START are allowsInherit only. They are
        /// not relative, so lrtb and rltb hold 0 for each of them.
        /// </summary>
        public const short SPACE_BEFORE = 84;

        public const short SPACE_AFTER = 85;

        /// <summary>
        /// START_INDENT and END_INDENT are inherited, allowsInherit and shared. They likewise have
        /// no lrtb or rltb entry.
        /// </summary>
        public const short START_INDENT = 86;

        public const short END_INDENT = 87;

        public const short SPACE_END = 88;

        public const short SPACE_START = 89;

        public const short RELATIVE_POSITION = 90;

        public const short ALIGNMENT_ADJUST = 91;

        public const short ALIGNMENT_BASELINE = 92;

        public const short BASELINE_SHIFT = 93;

        public const short DISPLAY_ALIGN = 94;

        public const short DOMINANT_BASELINE = 95;

        public const short RELATIVE_ALIGN = 96;

        /// <summary>
        /// BLOCK_PROGRESSION_DIMENSION resolves to HEIGHT (100) in both lrtb and rltb.
        /// INLINE_PROGRESSION_DIMENSION resolves to WIDTH (108) in both. Unlike the start and end
        /// ids of the border and padding groups, these two do not change between the two tables.
        /// </summary>
        public const short BLOCK_PROGRESSION_DIMENSION = 97;

        public const short CONTENT_HEIGHT = 98;

        public const short CONTENT_WIDTH = 99;

        /// <summary>
        /// HEIGHT and WIDTH, the targets of the two progression dimension ids, are allowsInherit
        /// and shared. So are the min and max size ids and the two scaling ids between them.
        /// </summary>
        public const short HEIGHT = 100;

        public const short INLINE_PROGRESSION_DIMENSION = 101;

        public const short MAX_HEIGHT = 102;

        public const short MAX_WIDTH = 103;

        public const short MIN_HEIGHT = 104;

        public const short MIN_WIDTH = 105;

        public const short SCALING = 106;

        public const short SCALING_METHOD = 107;

        public const short WIDTH = 108;

        public const short HYPHENATION_KEEP = 109;

        public const short LAST_LINE_END_INDENT = 110;

        /// <summary>
        /// LINE_HEIGHT and LINE_HEIGHT_SHIFT_ADJUSTMENT are inherited and allowsInherit but not
        /// shared. The line and white-space ids from LINE_STACKING_STRATEGY to WRAP_OPTION carry
        /// shared as well.
        /// </summary>
        public const short LINE_HEIGHT = 111;

        public const short LINE_HEIGHT_SHIFT_ADJUSTMENT = 112;

        public const short LINE_STACKING_STRATEGY = 113;

        public const short LINEFEED_TREATMENT = 114;

        public const short WHITE_SPACE_TREATMENT = 115;

        public const short TEXT_ALIGN = 116;

        public const short TEXT_ALIGN_LAST = 117;

        public const short TEXT_INDENT = 118;

        public const short WHITE_SPACE_COLLAPSE = 119;

        public const short WRAP_OPTION = 120;

        public const short CHARACTER = 121;

        public const short LETTER_SPACING = 122;

        public const short SUPPRESS_AT_LINE_BREAK = 123;

        /// <summary>
        /// The three text decoration component ids 124 to 126 are inherited, allowsInherit and
        /// shared. The TEXT_DECORATION shorthand at 242 is registered with a name only.
        /// </summary>
        public const short TEXT_DECORATION_UNDERLINE = 124;

        public const short TEXT_DECORATION_OVERLINE = 125;

        public const short TEXT_DECORATION_LINE_THROUGH = 126;

        public const short TEXT_SHADOW = 127;

        public const short TEXT_TRANSFORM = 128;

        public const short TREAT_AS_WORD_SPACE = 129;

        public const short WORD_SPACING = 130;

        // Color
        public const short COLOR = 131;

        /// <summary>
        /// COLOR is inherited and allowsInherit, and COLOR_PROFILE_NAME is allowsInherit only.
        /// RENDERING_INTENT, CLEAR, FLOAT and INTRUSION_DISPLACE get no flags.
        /// </summary>
        public const short COLOR_PROFILE_NAME = 132;

        public const short RENDERING_INTENT = 133;

        public const short CLEAR = 134;

        public const short FLOAT = 135;

        public const short INTRUSION_DISPLACE = 136;

        /// <summary>
        /// The break and keep ids 137 to 141 are allowsInherit and shared. ORPHANS and WIDOWS add
        /// inherited on top of those two flags.
        /// </summary>
        public const short BREAK_AFTER = 137;

        public const short BREAK_BEFORE = 138;

        public const short KEEP_TOGETHER = 139;

        public const short KEEP_WITH_NEXT = 140;

        public const short KEEP_WITH_PREVIOUS = 141;

        public const short ORPHANS = 142;

        public const short WIDOWS = 143;

        /// <summary>
        /// CLIP and OVERFLOW have names only. REFERENCE_ORIENTATION is allowsInherit without
        /// shared, and SPAN has both flags.
        /// </summary>
        public const short CLIP = 144;

        public const short OVERFLOW = 145;

        public const short REFERENCE_ORIENTATION = 146;

        public const short SPAN = 147;

        /// <summary>
        /// Among the leader and rule ids 148 to 153, LEADER_ALIGNMENT, LEADER_PATTERN and
        /// RULE_STYLE are allowsInherit and shared. The pattern width and length ids are
        /// allowsInherit only. RULE_THICKNESS is inherited and shared without allowsInherit.
        /// </summary>
        public const short LEADER_ALIGNMENT = 148;

        public const short LEADER_PATTERN = 149;

        public const short LEADER_PATTERN_WIDTH = 150;

        public const short LEADER_LENGTH = 151;

        public const short RULE_STYLE = 152;

        public const short RULE_THICKNESS = 153;

        /// <summary>
        /// The link and switching ids 154 to 167 carry no inheritance or shared flag. The only flag
        /// among them is appendEvenIfNotInherited, on EXTERNAL_DESTINATION and
        /// INTERNAL_DESTINATION.
        /// </summary>
        public const short ACTIVE_STATE = 154;

        public const short AUTO_RESTORE = 155;

        public const short CASE_NAME = 156;

        public const short CASE_TITLE = 157;

        public const short DESTINATION_PLACEMENT_OFFSET = 158;

        public const short EXTERNAL_DESTINATION = 159;

        public const short INDICATE_DESTINATION = 160;

        public const short INTERNAL_DESTINATION = 161;

        public const short SHOW_DESTINATION = 162;

        public const short STARTING_STATE = 163;

        public const short SWITCH_TO = 164;

        public const short TARGET_PRESENTATION_CONTEXT = 165;

        public const short TARGET_PROCESSING_CONTEXT = 166;

        public const short TARGET_STYLESHEET = 167;

        // Markers
        public const short MARKER_CLASS_NAME = 168;

        /// <summary>
        /// The marker and retrieve ids 168 to 173 are all shared and have no other flag.
        /// </summary>
        public const short RETRIEVE_CLASS_NAME = 169;

        public const short RETRIEVE_POSITION = 170;

        public const short RETRIEVE_BOUNDARY = 171;

        public const short RETRIEVE_POSITION_WITHIN_TABLE = 172;

        public const short RETRIEVE_BOUNDARY_WITHIN_TABLE = 173;

        // Page number format
        public const short FORMAT = 174;

        /// <summary>
        /// The page number format ids from FORMAT to LETTER_VALUE (174 to 177) are shared only.
        /// </summary>
        public const short GROUPING_SEPARATOR = 175;

        public const short GROUPING_SIZE = 176;

        public const short LETTER_VALUE = 177;

        /// <summary>
        /// Among the page master ids 178 to 194, FLOW_NAME, MASTER_NAME, MASTER_REFERENCE,
        /// MEDIA_USAGE and REGION_NAME are shared without allowsInherit, and FLOW_NAME is also
        /// cached. All the others in this range are allowsInherit and shared.
        /// </summary>
        public const short BLANK_OR_NOT_BLANK = 178;

        public const short COLUMN_COUNT = 179;

        public const short COLUMN_GAP = 180;

        public const short EXTENT = 181;

        public const short FLOW_NAME = 182;

        public const short FORCE_PAGE_COUNT = 183;

        public const short INITIAL_PAGE_NUMBER = 184;

        public const short MASTER_NAME = 185;

        public const short MASTER_REFERENCE = 186;

        public const short MAXIMUM_REPEATS = 187;

        public const short MEDIA_USAGE = 188;

        public const short ODD_OR_EVEN = 189;

        public const short PAGE_HEIGHT = 190;

        public const short PAGE_POSITION = 191;

        public const short PAGE_WIDTH = 192;

        public const short PRECEDENCE = 193;

        public const short REGION_NAME = 194;

        // tables
        public const short BORDER_AFTER_PRECEDENCE = 195;

        /// <summary>
        /// Among the table ids 195 to 212, CAPTION_SIDE is the only one with allowsInherit.
        /// BORDER_COLLAPSE and BORDER_SEPARATION are inherited and shared. COLUMN_WIDTH,
        /// NUMBER_COLUMNS_SPANNED and TABLE_LAYOUT are the table ids marked cached.
        /// </summary>
        public const short BORDER_BEFORE_PRECEDENCE = 196;

        public const short BORDER_COLLAPSE = 197;

        public const short BORDER_END_PRECEDENCE = 198;

        public const short BORDER_SEPARATION = 199;

        public const short BORDER_START_PRECEDENCE = 200;

        public const short CAPTION_SIDE = 201;

        public const short COLUMN_NUMBER = 202;

        public const short COLUMN_WIDTH = 203;

        public const short EMPTY_CELLS = 204;

        public const short ENDS_ROW = 205;

        public const short NUMBER_COLUMNS_REPEATED = 206;

        public const short NUMBER_COLUMNS_SPANNED = 207;

        public const short STARTS_ROW = 208;

        public const short NUMBER_ROWS_SPANNED = 209;

        public const short TABLE_LAYOUT = 210;

        public const short TABLE_OMIT_FOOTER_AT_BREAK = 211;

        public const short TABLE_OMIT_HEADER_AT_BREAK = 212;

        // vertical text
        public const short DIRECTION = 213; 
        /// <summary>
        /// DIRECTION and the two glyph orientation ids are shared only. TEXT_ALTITUDE and
        /// TEXT_DEPTH are allowsInherit only.
        /// </summary>
        public const short GLYPH_ORIENTATION_HORIZONTAL = 214;

        public const short GLYPH_ORIENTATION_VERTICAL = 215; 
        public const short TEXT_ALTITUDE = 216;

        public const short TEXT_DEPTH = 217;

        // Unicode bidi
        public const short UNICODE_BIDI = 218;

        /// <summary>
        /// This class only stores the two direction tables, lrtb and rltb. It does not itself pick
        /// one of them from a writing mode value, and no array here is keyed by that value.
        /// </summary>
        public const short WRITING_MODE = 219;

        public const short CONTENT_TYPE = 220;

        /// <summary>
        /// ID has appendEvenIfNotInherited as its only flag. CONTENT_TYPE, just above it, is shared
        /// only.
        /// </summary>
        public const short ID = 221;

        // key processing
        public const short INDEX_KEY = 222;

        /// <summary>
        /// INDEX_KEY and REF_INDEX_KEY have names only. Of the list ids that follow,
        /// PROVISIONAL_DISTANCE_BETWEEN_STARTS is inherited, allowsInherit and shared, while
        /// PROVISIONAL_LABEL_SEPARATION lacks inherited.
        /// </summary>
        public const short REF_INDEX_KEY = 223;

        public const short PROVISIONAL_LABEL_SEPARATION = 224;

        public const short PROVISIONAL_DISTANCE_BETWEEN_STARTS = 225;

        /// <summary>
        /// REF_ID and SRC are allowsInherit only. SCORE_SPACES and VISIBILITY are inherited,
        /// allowsInherit and shared, and Z_INDEX is allowsInherit and shared.
        /// </summary>
        public const short REF_ID = 226;

        public const short SCORE_SPACES = 227;

        public const short SRC = 228;

        public const short VISIBILITY = 229;

        public const short Z_INDEX = 230;

        // XSL shorthands
        public const short BACKGROUND = 231;

        /// <summary>
        /// The shorthand ids from BACKGROUND (231) to WHITE_SPACE (252) are registered with names
        /// only. Every flag is false for them, and lrtb and rltb hold 0 for each.
        /// </summary>
        public const short BACKGROUND_POSITION = 232;

        public const short BORDER = 233;

        public const short BORDER_BOTTOM = 234;

        public const short BORDER_COLOR = 235;

        public const short BORDER_LEFT = 236;

        public const short BORDER_RIGHT = 237;

        public const short BORDER_STYLE = 238;

        public const short BORDER_SPACING = 239;

        public const short BORDER_TOP = 240;

        public const short BORDER_WIDTH = 241;

        public const short TEXT_DECORATION = 242;

        public const short FONT = 243;

        public const short MARGIN = 244;

        public const short PADDING = 245;

        public const short PAGE_BREAK_AFTER = 246;

        public const short PAGE_BREAK_BEFORE = 247;

        public const short PAGE_BREAK_INSIDE = 248;

        public const short POSITION = 249;

        public const short SIZE = 250;
        public const short VERTICAL_ALIGN = 251; 
        public const short WHITE_SPACE = 252; 
        /// <summary>
        /// SPACE_MINIMUM, SPACE_MAXIMUM, SPACE_OPTIMUM and SPACE_RETAIN have names only, whereas
        /// SPACE_PRECEDENCE is shared.
        /// </summary>
        public const short SPACE_MINIMUM = 253; 
        public const short SPACE_MAXIMUM = 254;

        public const short SPACE_OPTIMUM = 255;

        public const short SPACE_RETAIN = 256;

        public const short SPACE_PRECEDENCE = 257;

        // conditional-lengths
        public const short LENGTH_CONDITIONAL_CONDITIONALITY = 258;

        // writing modes
        public const short INLINE_PROGRESSION_DIRECTION = 259;

        /// <summary>
        /// LENGTH_CONDITIONAL_CONDITIONALITY and both progression direction ids are shared only.
        /// They are separate ids from the progression dimension pair that lrtb and rltb map.
        /// </summary>
        public const short BLOCK_PROGRESSION_DIRECTION = 260;

        // The link no. to be found in this element (0= 1st qlink, 1=2nd qlink...)
        public const short HYPERLINKNUMBER = 261; 

        // meta attributes
        public const short SUBJECT = 262;

        /// <summary>
        /// The document metadata ids from SUBJECT to OPEN (262 to 269) get names only. KERN, after
        /// them, is inherited without allowsInherit.
        /// </summary>
        public const short AUTHOR = 263;

        public const short KEYWORDS = 264;
        public const short TITLE = 265; 
        public const short CREATOR = 266;
        public const short PAGE_MODE = 267;
        public const short DPI = 268;
        public const short OPEN = 269;

        public const short KERN = 270;

        // Counters
        public const short COUNTER_NAME = 271;

        /// <summary>
        /// The counter ids 271 to 274, the three score color ids and the three within ids up to 280
        /// all have names only.
        /// </summary>
        public const short COUNTER_POST_INCREMENT = 272;

        public const short COUNTER_PRE_INCREMENT = 273;

        public const short COUNTER_INITIAL_VALUE = 274;

        public const short UNDERLINE_SCORE_COLOR = 275;

        public const short OVERLINE_SCORE_COLOR = 276;

        public const short THROUGH_SCORE_COLOR = 277;

        public const short WITHIN_COLUMN = 278;

        public const short WITHIN_PAGE = 279;

        public const short WITHIN_LINE = 280;

        // Support for attribute size lists
        public const short MINIMUM = 281;

        /// <summary>
        /// MINIMUM to LENGTH (281 to 285) are component names with no flags. Their keys are bare
        /// words such as "minimum", which are distinct from keys like "space-minimum" used by
        /// SPACE_MINIMUM.
        /// </summary>
        public const short MAXIMUM = 282;

        public const short OPTIMUM = 283;

        public const short CONDITIONALITY = 284;

        public const short LENGTH = 285;

        // ranges
        public const short RANGE_MINIMUM = 286;

        /// <summary>
        /// The range ids 286 to 288 and the two bsep ids 289 and 290 are likewise registered with
        /// names only.
        /// </summary>
        public const short RANGE_MAXIMUM = 287;

        public const short RANGE_OPTIMUM = 288;

        // separator
        public const short BSEP_BLOCK_PROGRESSION_DIRECTION = 289;

        public const short BSEP_INLINE_PROGRESSION_DIRECTION = 290;

        // name of element used when generating page overflow warnings
        public const short IBEX_WARNING_ON_OVERFLOW = 291;

        // ibex attributes
        public const short IBEX_BLEED_TOP_WIDTH = 292;

        /// <summary>
        /// The four side bleed ids 292 to 295 are allowsInherit and shared, but the combined
        /// IBEX_BLEED_WIDTH (296) has no flags. The trim ids 297 to 301 follow the same pattern,
        /// with IBEX_TRIM_WIDTH flagless.
        /// </summary>
        public const short IBEX_BLEED_LEFT_WIDTH = 293;

        public const short IBEX_BLEED_BOTTOM_WIDTH = 294;

        public const short IBEX_BLEED_RIGHT_WIDTH = 295;

        public const short IBEX_BLEED_WIDTH = 296;

        public const short IBEX_TRIM_TOP_WIDTH = 297;

        public const short IBEX_TRIM_LEFT_WIDTH = 298;

        public const short IBEX_TRIM_BOTTOM_WIDTH = 299;

        public const short IBEX_TRIM_RIGHT_WIDTH = 300;

        public const short IBEX_TRIM_WIDTH = 301;

        /// <summary>
        /// The three overprint ids 302 to 304 are shared only. IBEX_OVERPRINT_MODE, at 304, is the
        /// highest id and must stay below MAX.
        /// </summary>
        public const short IBEX_OVERPRINT_STROKING = 302;

        public const short IBEX_OVERPRINT_NONSTROKING = 303;

        public const short IBEX_OVERPRINT_MODE = 304;

        /// <summary>
        /// Runs once, before the first read of any static field such as names or nameToId; reading
        /// a const alone does not trigger it. It allocates every array before any registration.
        /// Each registration block then writes the map entry, the names entry and only the flags
        /// that are true, leaving everything else at the array default. If any statement throws,
        /// the class cannot be used afterwards.
        /// </summary>
        static Ids()
        {
            // Every per-id array is created at MAX length before the registrations below, which
            // index these arrays directly. Moving an allocation after them would throw
            // NullReferenceException inside the static constructor.
            names = new string[MAX];
            nameToId = new GenericMap();

            // New bool arrays start all false, so each registration sets only the flags that apply
            // and never has to write false.
            inherited = new bool[MAX];
            allowsInherit = new bool[MAX];
            relative = new bool[MAX];
            appendEvenIfNotInherited = new bool[MAX];
            shared = new bool[MAX];
            cached = new bool[MAX];
            // lrtb and rltb start all 0. Only the eighteen relative ids receive entries, and every
            // value written is another id constant of this class.
            lrtb = new short[MAX];
            rltb = new short[MAX];




        
            // Each attribute block follows the same pattern: map the name to the id, store the
            // same literal in names, then set flags. The two literals must match character for
            // character. Otherwise the name lookup and the reverse names lookup would disagree for
            // that id.
            nameToId[("source-document")] = SOURCE_DOCUMENT;
            names[SOURCE_DOCUMENT] = "source-document";
            allowsInherit[SOURCE_DOCUMENT] = true;
        
            nameToId[("role")] = ROLE;
            names[ROLE] = "role";
            allowsInherit[ROLE] = true;
        
            nameToId[("absolute-position")] = ABSOLUTE_POSITION;
            names[ABSOLUTE_POSITION] = "absolute-position";
            allowsInherit[ABSOLUTE_POSITION] = true;
            // From ABSOLUTE_POSITION through LEFT, each position and offset id is marked shared as
            // well as allowsInherit.
            shared[ABSOLUTE_POSITION] = true;
        
            nameToId[("top")] = TOP;
            names[TOP] = "top";
            allowsInherit[TOP] = true;
            shared[TOP] = true;
        
            nameToId[("right")] = RIGHT;
            names[RIGHT] = "right";
            allowsInherit[RIGHT] = true;
            shared[RIGHT] = true;
        
            nameToId[("bottom")] = BOTTOM;
            names[BOTTOM] = "bottom";
            allowsInherit[BOTTOM] = true;
            shared[BOTTOM] = true;
        
            nameToId[("left")] = LEFT;
            names[LEFT] = "left";
            allowsInherit[LEFT] = true;
            shared[LEFT] = true;
        
            nameToId[("azimuth")] = AZIMUTH;
            // Aural attributes stop after the two name entries, leaving every flag false and no
            // direction mapping.
            names[AZIMUTH] = "azimuth";
        
            nameToId[("cue-after")] = CUE_AFTER;
            names[CUE_AFTER] = "cue-after";
        
            nameToId[("cue-before")] = CUE_BEFORE;
            names[CUE_BEFORE] = "cue-before";
        
            nameToId[("elevation")] = ELEVATION;
            names[ELEVATION] = "elevation";
        
            nameToId[("pause-after")] = PAUSE_AFTER;
            names[PAUSE_AFTER] = "pause-after";
        
            nameToId[("pause-before")] = PAUSE_BEFORE;
            names[PAUSE_BEFORE] = "pause-before";
        
            nameToId[("pitch")] = PITCH;
            names[PITCH] = "pitch";
        
            nameToId[("pitch-range")] = PITCH_RANGE;
            names[PITCH_RANGE] = "pitch-range";
        
            nameToId[("play-during")] = PLAY_DURING;
            names[PLAY_DURING] = "play-during";
        
            nameToId[("richness")] = RICHNESS;
            names[RICHNESS] = "richness";
        
            nameToId[("speak")] = SPEAK;
            names[SPEAK] = "speak";
        
            nameToId[("speak-header")] = SPEAK_HEADER;
            names[SPEAK_HEADER] = "speak-header";
        
            nameToId[("speak-numeral")] = SPEAK_NUMERAL;
            names[SPEAK_NUMERAL] = "speak-numeral";
        
            nameToId[("speak-punctuation")] = SPEAK_PUNCTUATION;
            names[SPEAK_PUNCTUATION] = "speak-punctuation";
        
            nameToId[("speak-rate")] = SPEAK_RATE;
            names[SPEAK_RATE] = "speak-rate";
        
            nameToId[("stress")] = STRESS;
            names[STRESS] = "stress";
        
            nameToId[("voice-family")] = VOICE_FAMILY;
            names[VOICE_FAMILY] = "voice-family";
        
            nameToId[("volume")] = VOLUME;
            names[VOLUME] = "volume";
        
            nameToId[("background-attachment")] = BACKGROUND_ATTACHMENT;
            names[BACKGROUND_ATTACHMENT] = "background-attachment";
            allowsInherit[BACKGROUND_ATTACHMENT] = true;
            shared[BACKGROUND_ATTACHMENT] = true;
        
            nameToId[("background-color")] = BACKGROUND_COLOR;
            names[BACKGROUND_COLOR] = "background-color";
            allowsInherit[BACKGROUND_COLOR] = true;
            shared[BACKGROUND_COLOR] = true;
        
            nameToId[("background-image")] = BACKGROUND_IMAGE;
            names[BACKGROUND_IMAGE] = "background-image";
            allowsInherit[BACKGROUND_IMAGE] = true;
            shared[BACKGROUND_IMAGE] = true;
        
            nameToId[("background-repeat")] = BACKGROUND_REPEAT;
            names[BACKGROUND_REPEAT] = "background-repeat";
            allowsInherit[BACKGROUND_REPEAT] = true;
            shared[BACKGROUND_REPEAT] = true;
        
            nameToId[("background-position-horizontal")] = BACKGROUND_POSITION_HORIZONTAL;
            names[BACKGROUND_POSITION_HORIZONTAL] = "background-position-horizontal";
            allowsInherit[BACKGROUND_POSITION_HORIZONTAL] = true;
            shared[BACKGROUND_POSITION_HORIZONTAL] = true;
        
            nameToId[("background-position-vertical")] = BACKGROUND_POSITION_VERTICAL;
            names[BACKGROUND_POSITION_VERTICAL] = "background-position-vertical";
            allowsInherit[BACKGROUND_POSITION_VERTICAL] = true;
            shared[BACKGROUND_POSITION_VERTICAL] = true;
        
            nameToId[("border-before-color")] = BORDER_BEFORE_COLOR;
            names[BORDER_BEFORE_COLOR] = "border-before-color";
            // BORDER_BEFORE_COLOR is relative and allowsInherit but not shared, while the style
            // and width of the same side are shared. Before resolves to top in both tables:
            // lrtb[32] = rltb[32] = 44.
            relative[BORDER_BEFORE_COLOR] = true;
            allowsInherit[BORDER_BEFORE_COLOR] = true;
            lrtb[BORDER_BEFORE_COLOR] = BORDER_TOP_COLOR;
            rltb[BORDER_BEFORE_COLOR] = BORDER_TOP_COLOR;
        
            nameToId[("border-before-style")] = BORDER_BEFORE_STYLE;
            names[BORDER_BEFORE_STYLE] = "border-before-style";
            relative[BORDER_BEFORE_STYLE] = true;
            allowsInherit[BORDER_BEFORE_STYLE] = true;
            shared[BORDER_BEFORE_STYLE] = true;
            lrtb[BORDER_BEFORE_STYLE] = BORDER_TOP_STYLE;
            rltb[BORDER_BEFORE_STYLE] = BORDER_TOP_STYLE;
        
            nameToId[("border-before-width")] = BORDER_BEFORE_WIDTH;
            names[BORDER_BEFORE_WIDTH] = "border-before-width";
            relative[BORDER_BEFORE_WIDTH] = true;
            allowsInherit[BORDER_BEFORE_WIDTH] = true;
            shared[BORDER_BEFORE_WIDTH] = true;
            lrtb[BORDER_BEFORE_WIDTH] = BORDER_TOP_WIDTH;
            rltb[BORDER_BEFORE_WIDTH] = BORDER_TOP_WIDTH;
        
            nameToId[("border-after-color")] = BORDER_AFTER_COLOR;
            names[BORDER_AFTER_COLOR] = "border-after-color";
            relative[BORDER_AFTER_COLOR] = true;
            allowsInherit[BORDER_AFTER_COLOR] = true;
            lrtb[BORDER_AFTER_COLOR] = BORDER_BOTTOM_COLOR;
            rltb[BORDER_AFTER_COLOR] = BORDER_BOTTOM_COLOR;
        
            nameToId[("border-after-style")] = BORDER_AFTER_STYLE;
            names[BORDER_AFTER_STYLE] = "border-after-style";
            relative[BORDER_AFTER_STYLE] = true;
            allowsInherit[BORDER_AFTER_STYLE] = true;
            shared[BORDER_AFTER_STYLE] = true;
            lrtb[BORDER_AFTER_STYLE] = BORDER_BOTTOM_STYLE;
            rltb[BORDER_AFTER_STYLE] = BORDER_BOTTOM_STYLE;
        
            nameToId[("border-after-width")] = BORDER_AFTER_WIDTH;
            names[BORDER_AFTER_WIDTH] = "border-after-width";
            relative[BORDER_AFTER_WIDTH] = true;
            allowsInherit[BORDER_AFTER_WIDTH] = true;
            shared[BORDER_AFTER_WIDTH] = true;
            lrtb[BORDER_AFTER_WIDTH] = BORDER_BOTTOM_WIDTH;
            rltb[BORDER_AFTER_WIDTH] = BORDER_BOTTOM_WIDTH;
        
            nameToId[("border-start-color")] = BORDER_START_COLOR;
            names[BORDER_START_COLOR] = "border-start-color";
            relative[BORDER_START_COLOR] = true;
            allowsInherit[BORDER_START_COLOR] = true;
            shared[BORDER_START_COLOR] = true;
            lrtb[BORDER_START_COLOR] = BORDER_LEFT_COLOR;
            // Start resolves to left under lrtb and to right under rltb. For BORDER_START_COLOR
            // (38), lrtb gives BORDER_LEFT_COLOR 50 and rltb gives BORDER_RIGHT_COLOR 53.
            // BORDER_START_COLOR is also the one relative color id marked shared.
            rltb[BORDER_START_COLOR] = BORDER_RIGHT_COLOR;
        
            nameToId[("border-start-style")] = BORDER_START_STYLE;
            names[BORDER_START_STYLE] = "border-start-style";
            relative[BORDER_START_STYLE] = true;
            allowsInherit[BORDER_START_STYLE] = true;
            shared[BORDER_START_STYLE] = true;
            lrtb[BORDER_START_STYLE] = BORDER_LEFT_STYLE;
            rltb[BORDER_START_STYLE] = BORDER_RIGHT_STYLE;
        
            nameToId[("border-start-width")] = BORDER_START_WIDTH;
            names[BORDER_START_WIDTH] = "border-start-width";
            relative[BORDER_START_WIDTH] = true;
            allowsInherit[BORDER_START_WIDTH] = true;
            shared[BORDER_START_WIDTH] = true;
            lrtb[BORDER_START_WIDTH] = BORDER_LEFT_WIDTH;
            rltb[BORDER_START_WIDTH] = BORDER_RIGHT_WIDTH;
        
            nameToId[("border-end-color")] = BORDER_END_COLOR;
            names[BORDER_END_COLOR] = "border-end-color";
            relative[BORDER_END_COLOR] = true;
            allowsInherit[BORDER_END_COLOR] = true;
            lrtb[BORDER_END_COLOR] = BORDER_RIGHT_COLOR;
            // End mirrors start: lrtb maps BORDER_END_COLOR 41 to BORDER_RIGHT_COLOR 53, and rltb
            // maps it to BORDER_LEFT_COLOR 50. Swapping these two assignments would flip which
            // side an end border resolves to.
            rltb[BORDER_END_COLOR] = BORDER_LEFT_COLOR;
        
            nameToId[("border-end-style")] = BORDER_END_STYLE;
            names[BORDER_END_STYLE] = "border-end-style";
            relative[BORDER_END_STYLE] = true;
            allowsInherit[BORDER_END_STYLE] = true;
            shared[BORDER_END_STYLE] = true;
            lrtb[BORDER_END_STYLE] = BORDER_RIGHT_STYLE;
            rltb[BORDER_END_STYLE] = BORDER_LEFT_STYLE;
        
            nameToId[("border-end-width")] = BORDER_END_WIDTH;
            names[BORDER_END_WIDTH] = "border-end-width";
            relative[BORDER_END_WIDTH] = true;
            allowsInherit[BORDER_END_WIDTH] = true;
            shared[BORDER_END_WIDTH] = true;
            lrtb[BORDER_END_WIDTH] = BORDER_RIGHT_WIDTH;
            rltb[BORDER_END_WIDTH] = BORDER_LEFT_WIDTH;
        
            nameToId[("border-top-color")] = BORDER_TOP_COLOR;
            names[BORDER_TOP_COLOR] = "border-top-color";
            // The absolute border ids set no relative flag and no lrtb or rltb entry, since they
            // are the resolved targets of the relative ids above. The color ids in this group are
            // not shared.
            allowsInherit[BORDER_TOP_COLOR] = true;
        
            nameToId[("border-top-style")] = BORDER_TOP_STYLE;
            names[BORDER_TOP_STYLE] = "border-top-style";
            allowsInherit[BORDER_TOP_STYLE] = true;
            shared[BORDER_TOP_STYLE] = true;
        
            nameToId[("border-top-width")] = BORDER_TOP_WIDTH;
            names[BORDER_TOP_WIDTH] = "border-top-width";
            allowsInherit[BORDER_TOP_WIDTH] = true;
            shared[BORDER_TOP_WIDTH] = true;
        
            nameToId[("border-bottom-color")] = BORDER_BOTTOM_COLOR;
            names[BORDER_BOTTOM_COLOR] = "border-bottom-color";
            allowsInherit[BORDER_BOTTOM_COLOR] = true;
        
            nameToId[("border-bottom-style")] = BORDER_BOTTOM_STYLE;
            names[BORDER_BOTTOM_STYLE] = "border-bottom-style";
            allowsInherit[BORDER_BOTTOM_STYLE] = true;
            shared[BORDER_BOTTOM_STYLE] = true;
        
            nameToId[("border-bottom-width")] = BORDER_BOTTOM_WIDTH;
            names[BORDER_BOTTOM_WIDTH] = "border-bottom-width";
            allowsInherit[BORDER_BOTTOM_WIDTH] = true;
            shared[BORDER_BOTTOM_WIDTH] = true;
        
            nameToId[("border-left-color")] = BORDER_LEFT_COLOR;
            names[BORDER_LEFT_COLOR] = "border-left-color";
            allowsInherit[BORDER_LEFT_COLOR] = true;
        
            nameToId[("border-left-style")] = BORDER_LEFT_STYLE;
            names[BORDER_LEFT_STYLE] = "border-left-style";
            allowsInherit[BORDER_LEFT_STYLE] = true;
            shared[BORDER_LEFT_STYLE] = true;
        
            nameToId[("border-left-width")] = BORDER_LEFT_WIDTH;
            names[BORDER_LEFT_WIDTH] = "border-left-width";
            allowsInherit[BORDER_LEFT_WIDTH] = true;
            shared[BORDER_LEFT_WIDTH] = true;
        
            nameToId[("border-right-color")] = BORDER_RIGHT_COLOR;
            names[BORDER_RIGHT_COLOR] = "border-right-color";
            allowsInherit[BORDER_RIGHT_COLOR] = true;
        
            nameToId[("border-right-style")] = BORDER_RIGHT_STYLE;
            names[BORDER_RIGHT_STYLE] = "border-right-style";
            allowsInherit[BORDER_RIGHT_STYLE] = true;
            shared[BORDER_RIGHT_STYLE] = true;
        
            nameToId[("border-right-width")] = BORDER_RIGHT_WIDTH;
            names[BORDER_RIGHT_WIDTH] = "border-right-width";
            allowsInherit[BORDER_RIGHT_WIDTH] = true;
            shared[BORDER_RIGHT_WIDTH] = true;
        
            nameToId[("padding-before")] = PADDING_BEFORE;
            names[PADDING_BEFORE] = "padding-before";
            relative[PADDING_BEFORE] = true;
            allowsInherit[PADDING_BEFORE] = true;
            shared[PADDING_BEFORE] = true;
            // PADDING_BEFORE resolves to PADDING_TOP (60) under both tables, because before and
            // after map identically in lrtb and rltb.
            lrtb[PADDING_BEFORE] = PADDING_TOP;
            rltb[PADDING_BEFORE] = PADDING_TOP;
        
            nameToId[("padding-after")] = PADDING_AFTER;
            names[PADDING_AFTER] = "padding-after";
            relative[PADDING_AFTER] = true;
            allowsInherit[PADDING_AFTER] = true;
            shared[PADDING_AFTER] = true;
            lrtb[PADDING_AFTER] = PADDING_BOTTOM;
            rltb[PADDING_AFTER] = PADDING_BOTTOM;
        
            nameToId[("padding-start")] = PADDING_START;
            names[PADDING_START] = "padding-start";
            relative[PADDING_START] = true;
            allowsInherit[PADDING_START] = true;
            shared[PADDING_START] = true;
            lrtb[PADDING_START] = PADDING_LEFT;
            // Padding start is where the two tables differ: lrtb[58] is PADDING_LEFT 62 and
            // rltb[58] is PADDING_RIGHT 63. PADDING_END below is the reverse.
            rltb[PADDING_START] = PADDING_RIGHT;
        
            nameToId[("padding-end")] = PADDING_END;
            names[PADDING_END] = "padding-end";
            relative[PADDING_END] = true;
            allowsInherit[PADDING_END] = true;
            shared[PADDING_END] = true;
            lrtb[PADDING_END] = PADDING_RIGHT;
            rltb[PADDING_END] = PADDING_LEFT;
        
            nameToId[("padding-top")] = PADDING_TOP;
            names[PADDING_TOP] = "padding-top";
            allowsInherit[PADDING_TOP] = true;
            shared[PADDING_TOP] = true;
        
            nameToId[("padding-bottom")] = PADDING_BOTTOM;
            names[PADDING_BOTTOM] = "padding-bottom";
            allowsInherit[PADDING_BOTTOM] = true;
            shared[PADDING_BOTTOM] = true;
        
            nameToId[("padding-left")] = PADDING_LEFT;
            names[PADDING_LEFT] = "padding-left";
            allowsInherit[PADDING_LEFT] = true;
            shared[PADDING_LEFT] = true;
        
            nameToId[("padding-right")] = PADDING_RIGHT;
            names[PADDING_RIGHT] = "padding-right";
            allowsInherit[PADDING_RIGHT] = true;
            shared[PADDING_RIGHT] = true;
        
            nameToId[("font-family")] = FONT_FAMILY;
            names[FONT_FAMILY] = "font-family";
            inherited[FONT_FAMILY] = true;
            allowsInherit[FONT_FAMILY] = true;
            shared[FONT_FAMILY] = true;
            cached[FONT_FAMILY] = true; // has conditionality

            nameToId[("font-selection-strategy")] = FONT_SELECTION_STRATEGY;
            names[FONT_SELECTION_STRATEGY] = "font-selection-strategy";
            inherited[FONT_SELECTION_STRATEGY] = true;
            allowsInherit[FONT_SELECTION_STRATEGY] = true;
            shared[FONT_SELECTION_STRATEGY] = true;
        
            nameToId[("font-size")] = FONT_SIZE;
            names[FONT_SIZE] = "font-size";
            inherited[FONT_SIZE] = true;
            allowsInherit[FONT_SIZE] = true;
            // FONT_SIZE is cached but, unlike FONT_FAMILY, not shared.
            cached[FONT_SIZE] = true; // has conditionality
        
            nameToId[("font-stretch")] = FONT_STRETCH;
            names[FONT_STRETCH] = "font-stretch";
            // FONT_STRETCH and FONT_SIZE_ADJUST get shared and nothing else, with neither
            // inheritance flag.
            shared[FONT_STRETCH] = true;
        
            nameToId[("font-size-adjust")] = FONT_SIZE_ADJUST;
            names[FONT_SIZE_ADJUST] = "font-size-adjust";
            shared[FONT_SIZE_ADJUST] = true;
        
            nameToId[("font-style")] = FONT_STYLE;
            names[FONT_STYLE] = "font-style";
            inherited[FONT_STYLE] = true;
            allowsInherit[FONT_STYLE] = true;
            shared[FONT_STYLE] = true;
        
            nameToId[("font-variant")] = FONT_VARIANT;
            names[FONT_VARIANT] = "font-variant";
            inherited[FONT_VARIANT] = true;
            allowsInherit[FONT_VARIANT] = true;
            shared[FONT_VARIANT] = true;
        
            nameToId[("font-weight")] = FONT_WEIGHT;
            names[FONT_WEIGHT] = "font-weight";
            inherited[FONT_WEIGHT] = true;
            allowsInherit[FONT_WEIGHT] = true;
            shared[FONT_WEIGHT] = true;
        
            nameToId[("country")] = COUNTRY;
            names[COUNTRY] = "country";
            shared[COUNTRY] = true;
        
            nameToId[("language")] = LANGUAGE;
            names[LANGUAGE] = "language";
            shared[LANGUAGE] = true;
        
            nameToId[("script")] = SCRIPT;
            names[SCRIPT] = "script";
            shared[SCRIPT] = true;
        
            nameToId[("hyphenate")] = HYPHENATE;
            // HYPHENATE is registered with a name only, unlike the four hyphenation ids after it.
            names[HYPHENATE] = "hyphenate";
        
            nameToId[("hyphenation-character")] = HYPHENATION_CHARACTER;
            names[HYPHENATION_CHARACTER] = "hyphenation-character";
            inherited[HYPHENATION_CHARACTER] = true;
            allowsInherit[HYPHENATION_CHARACTER] = true;
        
            nameToId[("hyphenation-push-character-count")] = HYPHENATION_PUSH_CHARACTER_COUNT;
            names[HYPHENATION_PUSH_CHARACTER_COUNT] = "hyphenation-push-character-count";
            inherited[HYPHENATION_PUSH_CHARACTER_COUNT] = true;
            allowsInherit[HYPHENATION_PUSH_CHARACTER_COUNT] = true;
        
            nameToId[("hyphenation-remain-character-count")] = HYPHENATION_REMAIN_CHARACTER_COUNT;
            names[HYPHENATION_REMAIN_CHARACTER_COUNT] = "hyphenation-remain-character-count";
            inherited[HYPHENATION_REMAIN_CHARACTER_COUNT] = true;
            allowsInherit[HYPHENATION_REMAIN_CHARACTER_COUNT] = true;
        
            nameToId[("hyphenation-ladder-count")] = HYPHENATION_LADDER_COUNT;
            names[HYPHENATION_LADDER_COUNT] = "hyphenation-ladder-count";
            inherited[HYPHENATION_LADDER_COUNT] = true;
            allowsInherit[HYPHENATION_LADDER_COUNT] = true;
        
            nameToId[("margin-top")] = MARGIN_TOP;
            names[MARGIN_TOP] = "margin-top";
            // Margins have no relative counterparts in this class, so no lrtb or rltb entry points
            // at any margin id.
            allowsInherit[MARGIN_TOP] = true;
            shared[MARGIN_TOP] = true;
        
            nameToId[("margin-bottom")] = MARGIN_BOTTOM;
            names[MARGIN_BOTTOM] = "margin-bottom";
            allowsInherit[MARGIN_BOTTOM] = true;
            shared[MARGIN_BOTTOM] = true;
        
            nameToId[("margin-left")] = MARGIN_LEFT;
            names[MARGIN_LEFT] = "margin-left";
            allowsInherit[MARGIN_LEFT] = true;
            shared[MARGIN_LEFT] = true;
        
            nameToId[("margin-right")] = MARGIN_RIGHT;
            names[MARGIN_RIGHT] = "margin-right";
            allowsInherit[MARGIN_RIGHT] = true;
            shared[MARGIN_RIGHT] = true;
        
            nameToId[("space-before")] = SPACE_BEFORE;
            names[SPACE_BEFORE] = "space-before";
            // SPACE_BEFORE and SPACE_AFTER are allowsInherit only and get no direction mapping.
            allowsInherit[SPACE_BEFORE] = true;
        
            nameToId[("space-after")] = SPACE_AFTER;
            names[SPACE_AFTER] = "space-after";
            allowsInherit[SPACE_AFTER] = true;
        
            nameToId[("start-indent")] = START_INDENT;
            names[START_INDENT] = "start-indent";
            // START_INDENT and END_INDENT are not marked relative, so lrtb and rltb stay 0 for ids
            // 86 and 87.
            inherited[START_INDENT] = true;
            allowsInherit[START_INDENT] = true;
            shared[START_INDENT] = true;
        
            nameToId[("end-indent")] = END_INDENT;
            names[END_INDENT] = "end-indent";
            inherited[END_INDENT] = true;
            allowsInherit[END_INDENT] = true;
            shared[END_INDENT] = true;
        
            nameToId[("space-end")] = SPACE_END;
            names[SPACE_END] = "space-end";
            allowsInherit[SPACE_END] = true;
        
            nameToId[("space-start")] = SPACE_START;
            names[SPACE_START] = "space-start";
            allowsInherit[SPACE_START] = true;
        
            nameToId[("relative-position")] = RELATIVE_POSITION;
            names[RELATIVE_POSITION] = "relative-position";
            allowsInherit[RELATIVE_POSITION] = true;
            shared[RELATIVE_POSITION] = true;
        
            nameToId[("alignment-adjust")] = ALIGNMENT_ADJUST;
            names[ALIGNMENT_ADJUST] = "alignment-adjust";
            shared[ALIGNMENT_ADJUST] = true;
        
            nameToId[("alignment-baseline")] = ALIGNMENT_BASELINE;
            names[ALIGNMENT_BASELINE] = "alignment-baseline";
            shared[ALIGNMENT_BASELINE] = true;
        
            nameToId[("baseline-shift")] = BASELINE_SHIFT;
            names[BASELINE_SHIFT] = "baseline-shift";
            // BASELINE_SHIFT is inherited and shared without allowsInherit. The two inheritance
            // flags are stored independently, so neither one implies the other.
            inherited[BASELINE_SHIFT] = true;
            shared[BASELINE_SHIFT] = true;
        
            nameToId[("display-align")] = DISPLAY_ALIGN;
            names[DISPLAY_ALIGN] = "display-align";
            inherited[DISPLAY_ALIGN] = true;
            allowsInherit[DISPLAY_ALIGN] = true;
            shared[DISPLAY_ALIGN] = true;
        
            nameToId[("dominant-baseline")] = DOMINANT_BASELINE;
            names[DOMINANT_BASELINE] = "dominant-baseline";
            shared[DOMINANT_BASELINE] = true;
        
            nameToId[("relative-align")] = RELATIVE_ALIGN;
            names[RELATIVE_ALIGN] = "relative-align";
        
            nameToId[("block-progression-dimension")] = BLOCK_PROGRESSION_DIMENSION;
            names[BLOCK_PROGRESSION_DIMENSION] = "block-progression-dimension";
            // BLOCK_PROGRESSION_DIMENSION is relative but neither allowsInherit nor shared, and
            // both tables resolve it to HEIGHT.
            relative[BLOCK_PROGRESSION_DIMENSION] = true;
            lrtb[BLOCK_PROGRESSION_DIMENSION] = HEIGHT;
            rltb[BLOCK_PROGRESSION_DIMENSION] = HEIGHT;
        
            nameToId[("content-height")] = CONTENT_HEIGHT;
            names[CONTENT_HEIGHT] = "content-height";
            shared[CONTENT_HEIGHT] = true;
        
            nameToId[("content-width")] = CONTENT_WIDTH;
            names[CONTENT_WIDTH] = "content-width";
            shared[CONTENT_WIDTH] = true;
        
            nameToId[("height")] = HEIGHT;
            names[HEIGHT] = "height";
            allowsInherit[HEIGHT] = true;
            shared[HEIGHT] = true;
        
            nameToId[("inline-progression-dimension")] = INLINE_PROGRESSION_DIMENSION;
            names[INLINE_PROGRESSION_DIMENSION] = "inline-progression-dimension";
            // INLINE_PROGRESSION_DIMENSION differs from its block counterpart only by being
            // shared. Both tables resolve it to WIDTH.
            relative[INLINE_PROGRESSION_DIMENSION] = true;
            shared[INLINE_PROGRESSION_DIMENSION] = true;
            lrtb[INLINE_PROGRESSION_DIMENSION] = WIDTH;
            rltb[INLINE_PROGRESSION_DIMENSION] = WIDTH;
        
            nameToId[("max-height")] = MAX_HEIGHT;
            names[MAX_HEIGHT] = "max-height";
            allowsInherit[MAX_HEIGHT] = true;
            shared[MAX_HEIGHT] = true;
        
            nameToId[("max-width")] = MAX_WIDTH;
            names[MAX_WIDTH] = "max-width";
            allowsInherit[MAX_WIDTH] = true;
            shared[MAX_WIDTH] = true;
        
            nameToId[("min-height")] = MIN_HEIGHT;
            names[MIN_HEIGHT] = "min-height";
            allowsInherit[MIN_HEIGHT] = true;
            shared[MIN_HEIGHT] = true;
        
            nameToId[("min-width")] = MIN_WIDTH;
            names[MIN_WIDTH] = "min-width";
            allowsInherit[MIN_WIDTH] = true;
            shared[MIN_WIDTH] = true;
        
            nameToId[("scaling")] = SCALING;
            names[SCALING] = "scaling";
            allowsInherit[SCALING] = true;
            shared[SCALING] = true;
        
            nameToId[("scaling-method")] = SCALING_METHOD;
            names[SCALING_METHOD] = "scaling-method";
            allowsInherit[SCALING_METHOD] = true;
            shared[SCALING_METHOD] = true;
        
            nameToId[("width")] = WIDTH;
            names[WIDTH] = "width";
            allowsInherit[WIDTH] = true;
            shared[WIDTH] = true;
        
            nameToId[("hyphenation-keep")] = HYPHENATION_KEEP;
            names[HYPHENATION_KEEP] = "hyphenation-keep";
            inherited[HYPHENATION_KEEP] = true;
            allowsInherit[HYPHENATION_KEEP] = true;
            shared[HYPHENATION_KEEP] = true;
        
            nameToId[("last-line-end-indent")] = LAST_LINE_END_INDENT;
            names[LAST_LINE_END_INDENT] = "last-line-end-indent";
            inherited[LAST_LINE_END_INDENT] = true;
            allowsInherit[LAST_LINE_END_INDENT] = true;
            shared[LAST_LINE_END_INDENT] = true;
        
            nameToId[("line-height")] = LINE_HEIGHT;
            names[LINE_HEIGHT] = "line-height";
            inherited[LINE_HEIGHT] = true;
            // LINE_HEIGHT and the shift adjustment below it are not shared, unlike the other
            // inherited line ids that follow.
            allowsInherit[LINE_HEIGHT] = true;
        
            nameToId[("line-height-shift-adjustment")] = LINE_HEIGHT_SHIFT_ADJUSTMENT;
            names[LINE_HEIGHT_SHIFT_ADJUSTMENT] = "line-height-shift-adjustment";
            inherited[LINE_HEIGHT_SHIFT_ADJUSTMENT] = true;
            allowsInherit[LINE_HEIGHT_SHIFT_ADJUSTMENT] = true;
        
            nameToId[("line-stacking-strategy")] = LINE_STACKING_STRATEGY;
            names[LINE_STACKING_STRATEGY] = "line-stacking-strategy";
            inherited[LINE_STACKING_STRATEGY] = true;
            allowsInherit[LINE_STACKING_STRATEGY] = true;
            shared[LINE_STACKING_STRATEGY] = true;
        
            nameToId[("linefeed-treatment")] = LINEFEED_TREATMENT;
            names[LINEFEED_TREATMENT] = "linefeed-treatment";
            inherited[LINEFEED_TREATMENT] = true;
            allowsInherit[LINEFEED_TREATMENT] = true;
            shared[LINEFEED_TREATMENT] = true;
        
            nameToId[("white-space-treatment")] = WHITE_SPACE_TREATMENT;
            names[WHITE_SPACE_TREATMENT] = "white-space-treatment";
            inherited[WHITE_SPACE_TREATMENT] = true;
            allowsInherit[WHITE_SPACE_TREATMENT] = true;
            shared[WHITE_SPACE_TREATMENT] = true;
        
            nameToId[("text-align")] = TEXT_ALIGN;
            names[TEXT_ALIGN] = "text-align";
            inherited[TEXT_ALIGN] = true;
            allowsInherit[TEXT_ALIGN] = true;
            shared[TEXT_ALIGN] = true;
            // TEXT_ALIGN is the one alignment id here marked cached. TEXT_ALIGN_LAST has the same
            // flags without it.
            cached[TEXT_ALIGN] = true; // has conditionality
        
            nameToId[("text-align-last")] = TEXT_ALIGN_LAST;
            names[TEXT_ALIGN_LAST] = "text-align-last";
            inherited[TEXT_ALIGN_LAST] = true;
            allowsInherit[TEXT_ALIGN_LAST] = true;
            shared[TEXT_ALIGN_LAST] = true;

            nameToId[("text-indent")] = TEXT_INDENT;
            names[TEXT_INDENT] = "text-indent";
            inherited[TEXT_INDENT] = true;
            allowsInherit[TEXT_INDENT] = true;
            shared[TEXT_INDENT] = true;
        
            nameToId[("white-space-collapse")] = WHITE_SPACE_COLLAPSE;
            names[WHITE_SPACE_COLLAPSE] = "white-space-collapse";
            inherited[WHITE_SPACE_COLLAPSE] = true;
            allowsInherit[WHITE_SPACE_COLLAPSE] = true;
            shared[WHITE_SPACE_COLLAPSE] = true;
 
            nameToId[("wrap-option")] = WRAP_OPTION;
            names[WRAP_OPTION] = "wrap-option";
            inherited[WRAP_OPTION] = true;
            allowsInherit[WRAP_OPTION] = true;
            shared[WRAP_OPTION] = true;
        
            nameToId[("character")] = CHARACTER;
            // CHARACTER, like TREAT_AS_WORD_SPACE further down, carries no flags.
            names[CHARACTER] = "character";
        
            nameToId[("letter-spacing")] = LETTER_SPACING;
            names[LETTER_SPACING] = "letter-spacing";
            inherited[LETTER_SPACING] = true;
            allowsInherit[LETTER_SPACING] = true;
            shared[LETTER_SPACING] = true;
        
            nameToId[("suppress-at-line-break")] = SUPPRESS_AT_LINE_BREAK;
            names[SUPPRESS_AT_LINE_BREAK] = "suppress-at-line-break";
            // SUPPRESS_AT_LINE_BREAK is allowsInherit and shared but not inherited.
            allowsInherit[SUPPRESS_AT_LINE_BREAK] = true;
            shared[SUPPRESS_AT_LINE_BREAK] = true;

            nameToId[("text-decoration-underline")] = TEXT_DECORATION_UNDERLINE;
            names[TEXT_DECORATION_UNDERLINE] = "text-decoration-underline";
            inherited[TEXT_DECORATION_UNDERLINE] = true;
            allowsInherit[TEXT_DECORATION_UNDERLINE] = true;
            shared[TEXT_DECORATION_UNDERLINE] = true;
        
            nameToId[("text-decoration-overline")] = TEXT_DECORATION_OVERLINE;
            names[TEXT_DECORATION_OVERLINE] = "text-decoration-overline";
            inherited[TEXT_DECORATION_OVERLINE] = true;
            allowsInherit[TEXT_DECORATION_OVERLINE] = true;
            shared[TEXT_DECORATION_OVERLINE] = true;
        
            nameToId[("text-decoration-line-through")] = TEXT_DECORATION_LINE_THROUGH;
            names[TEXT_DECORATION_LINE_THROUGH] = "text-decoration-line-through";
            inherited[TEXT_DECORATION_LINE_THROUGH] = true;
            allowsInherit[TEXT_DECORATION_LINE_THROUGH] = true;
            shared[TEXT_DECORATION_LINE_THROUGH] = true;
        
            nameToId[("text-shadow")] = TEXT_SHADOW;
            names[TEXT_SHADOW] = "text-shadow";
            shared[TEXT_SHADOW] = true;
         
            nameToId[("text-transform")] = TEXT_TRANSFORM;
            names[TEXT_TRANSFORM] = "text-transform";
            // TEXT_TRANSFORM is inherited and shared without allowsInherit, while TEXT_SHADOW just
            // above is shared with neither inheritance flag.
            inherited[TEXT_TRANSFORM] = true;
            shared[TEXT_TRANSFORM] = true;
        
            nameToId[("treat-as-word-space")] = TREAT_AS_WORD_SPACE;
            names[TREAT_AS_WORD_SPACE] = "treat-as-word-space";
        
            nameToId[("word-spacing")] = WORD_SPACING;
            names[WORD_SPACING] = "word-spacing";
            inherited[WORD_SPACING] = true;
            allowsInherit[WORD_SPACING] = true;
            shared[WORD_SPACING] = true;
        
            nameToId[("color")] = COLOR;
            names[COLOR] = "color";
            // COLOR is inherited and allowsInherit but not shared.
            inherited[COLOR] = true;
            allowsInherit[COLOR] = true;
        
            nameToId[("color-profile-name")] = COLOR_PROFILE_NAME;
            names[COLOR_PROFILE_NAME] = "color-profile-name";
            allowsInherit[COLOR_PROFILE_NAME] = true;
        
            nameToId[("rendering-intent")] = RENDERING_INTENT;
            names[RENDERING_INTENT] = "rendering-intent";
        
            nameToId[("clear")] = CLEAR;
            names[CLEAR] = "clear";
        
            nameToId[("float")] = FLOAT;
            names[FLOAT] = "float";

            nameToId[("intrusion-displace")] = INTRUSION_DISPLACE;
            names[INTRUSION_DISPLACE] = "intrusion-displace";
        
            nameToId[("break-after")] = BREAK_AFTER;
            names[BREAK_AFTER] = "break-after";
            allowsInherit[BREAK_AFTER] = true;
            shared[BREAK_AFTER] = true;
        
            nameToId[("break-before")] = BREAK_BEFORE;
            names[BREAK_BEFORE] = "break-before";
            allowsInherit[BREAK_BEFORE] = true;
            shared[BREAK_BEFORE] = true;
        
            nameToId[("keep-together")] = KEEP_TOGETHER;
            names[KEEP_TOGETHER] = "keep-together";
            allowsInherit[KEEP_TOGETHER] = true;
            shared[KEEP_TOGETHER] = true;
        
            nameToId[("keep-with-next")] = KEEP_WITH_NEXT;
            names[KEEP_WITH_NEXT] = "keep-with-next";
            allowsInherit[KEEP_WITH_NEXT] = true;
            shared[KEEP_WITH_NEXT] = true;
        
            nameToId[("keep-with-previous")] = KEEP_WITH_PREVIOUS;
            names[KEEP_WITH_PREVIOUS] = "keep-with-previous";
            allowsInherit[KEEP_WITH_PREVIOUS] = true;
            shared[KEEP_WITH_PREVIOUS] = true;
        
            nameToId[("orphans")] = ORPHANS;
            names[ORPHANS] = "orphans";
            // ORPHANS and WIDOWS are the only ids in the break, keep, orphans and widows group
            // marked inherited.
            inherited[ORPHANS] = true;
            allowsInherit[ORPHANS] = true;
            shared[ORPHANS] = true;
        
            nameToId[("widows")] = WIDOWS;
            names[WIDOWS] = "widows";
            inherited[WIDOWS] = true;
            allowsInherit[WIDOWS] = true;
            shared[WIDOWS] = true;

            nameToId[("clip")] = CLIP;
            names[CLIP] = "clip";

            nameToId[("overflow")] = OVERFLOW;
            names[OVERFLOW] = "overflow";

            nameToId[("reference-orientation")] = REFERENCE_ORIENTATION;
            names[REFERENCE_ORIENTATION] = "reference-orientation";
            // REFERENCE_ORIENTATION is allowsInherit but not shared.
            allowsInherit[REFERENCE_ORIENTATION] = true;

            nameToId[("span")] = SPAN;
            names[SPAN] = "span";
            allowsInherit[SPAN] = true;
            shared[SPAN] = true;
        
            nameToId[("leader-alignment")] = LEADER_ALIGNMENT;
            names[LEADER_ALIGNMENT] = "leader-alignment";
            allowsInherit[LEADER_ALIGNMENT] = true;
            shared[LEADER_ALIGNMENT] = true;
        
            nameToId[("leader-pattern")] = LEADER_PATTERN;
            names[LEADER_PATTERN] = "leader-pattern";
            allowsInherit[LEADER_PATTERN] = true;
            shared[LEADER_PATTERN] = true;
        
            nameToId[("leader-pattern-width")] = LEADER_PATTERN_WIDTH;
            names[LEADER_PATTERN_WIDTH] = "leader-pattern-width";
            allowsInherit[LEADER_PATTERN_WIDTH] = true;
        
            nameToId[("leader-length")] = LEADER_LENGTH;
            names[LEADER_LENGTH] = "leader-length";
            allowsInherit[LEADER_LENGTH] = true;
            
            nameToId[("rule-style")] = RULE_STYLE;
            names[RULE_STYLE] = "rule-style";
            allowsInherit[RULE_STYLE] = true;
            shared[RULE_STYLE] = true;
        
            nameToId[("rule-thickness")] = RULE_THICKNESS;
            names[RULE_THICKNESS] = "rule-thickness";
            // RULE_THICKNESS is inherited and shared but not allowsInherit.
            inherited[RULE_THICKNESS] = true;
            shared[RULE_THICKNESS] = true;
        
            nameToId[("active-state")] = ACTIVE_STATE;
            names[ACTIVE_STATE] = "active-state";

            nameToId[("auto-restore")] = AUTO_RESTORE;
            names[AUTO_RESTORE] = "auto-restore";

            nameToId[("case-name")] = CASE_NAME;
            names[CASE_NAME] = "case-name";
        
            nameToId[("case-title")] = CASE_TITLE;
            names[CASE_TITLE] = "case-title";
        
            nameToId[("destination-placement-offset")] = DESTINATION_PLACEMENT_OFFSET;
            names[DESTINATION_PLACEMENT_OFFSET] = "destination-placement-offset";
        
            nameToId[("external-destination")] = EXTERNAL_DESTINATION;
            names[EXTERNAL_DESTINATION] = "external-destination";
            // EXTERNAL_DESTINATION is the first of three ids given appendEvenIfNotInherited; the
            // others are INTERNAL_DESTINATION and ID.
            appendEvenIfNotInherited[EXTERNAL_DESTINATION] = true;
        
            nameToId[("indicate-destination")] = INDICATE_DESTINATION;
            names[INDICATE_DESTINATION] = "indicate-destination";
        
            nameToId[("internal-destination")] = INTERNAL_DESTINATION;
            names[INTERNAL_DESTINATION] = "internal-destination";
            appendEvenIfNotInherited[INTERNAL_DESTINATION] = true;
        
            nameToId[("show-destination")] = SHOW_DESTINATION;
            names[SHOW_DESTINATION] = "show-destination";
        
            nameToId[("starting-state")] = STARTING_STATE;
            names[STARTING_STATE] = "starting-state";
        
            nameToId[("switch-to")] = SWITCH_TO;
            names[SWITCH_TO] = "switch-to";
        
            nameToId[("target-presentation-context")] = TARGET_PRESENTATION_CONTEXT;
            names[TARGET_PRESENTATION_CONTEXT] = "target-presentation-context";
        
            nameToId[("target-processing-context")] = TARGET_PROCESSING_CONTEXT;
            names[TARGET_PROCESSING_CONTEXT] = "target-processing-context";

            nameToId[("target-stylesheet")] = TARGET_STYLESHEET;
            names[TARGET_STYLESHEET] = "target-stylesheet";
        
            // begin markers
            nameToId[("marker-class-name")] = MARKER_CLASS_NAME;
            // Each marker and retrieve id from here to RETRIEVE_BOUNDARY_WITHIN_TABLE sets shared
            // only.
            names[MARKER_CLASS_NAME] = "marker-class-name";
            shared[MARKER_CLASS_NAME] = true;
        
            nameToId[("retrieve-class-name")] = RETRIEVE_CLASS_NAME;
            names[RETRIEVE_CLASS_NAME] = "retrieve-class-name";
            shared[RETRIEVE_CLASS_NAME] = true;
        
            nameToId[("retrieve-position")] = RETRIEVE_POSITION;
            names[RETRIEVE_POSITION] = "retrieve-position";
            shared[RETRIEVE_POSITION] = true;
        
            nameToId[("retrieve-boundary")] = RETRIEVE_BOUNDARY;
            names[RETRIEVE_BOUNDARY] = "retrieve-boundary";
            shared[RETRIEVE_BOUNDARY] = true;
        
            nameToId[("retrieve-position-within-table")] = RETRIEVE_POSITION_WITHIN_TABLE;
            names[RETRIEVE_POSITION_WITHIN_TABLE] = "retrieve-position-within-table";
            shared[RETRIEVE_POSITION_WITHIN_TABLE] = true;
        
            nameToId[("retrieve-boundary-within-table")] = RETRIEVE_BOUNDARY_WITHIN_TABLE;
            names[RETRIEVE_BOUNDARY_WITHIN_TABLE] = "retrieve-boundary-within-table";
            shared[RETRIEVE_BOUNDARY_WITHIN_TABLE] = true;
        
            nameToId[("format")] = FORMAT;
            names[FORMAT] = "format";
            shared[FORMAT] = true;
        
            nameToId[("grouping-separator")] = GROUPING_SEPARATOR;
            names[GROUPING_SEPARATOR] = "grouping-separator";
            shared[GROUPING_SEPARATOR] = true;
        
            nameToId[("grouping-size")] = GROUPING_SIZE;
            names[GROUPING_SIZE] = "grouping-size";
            shared[GROUPING_SIZE] = true;
        
            nameToId[("letter-value")] = LETTER_VALUE;
            names[LETTER_VALUE] = "letter-value";
            shared[LETTER_VALUE] = true;
        
            nameToId[("blank-or-not-blank")] = BLANK_OR_NOT_BLANK;
            names[BLANK_OR_NOT_BLANK] = "blank-or-not-blank";
            allowsInherit[BLANK_OR_NOT_BLANK] = true;
            shared[BLANK_OR_NOT_BLANK] = true;
        
            nameToId[("column-count")] = COLUMN_COUNT;
            names[COLUMN_COUNT] = "column-count";
            allowsInherit[COLUMN_COUNT] = true;
            shared[COLUMN_COUNT] = true;

            nameToId[("column-gap")] = COLUMN_GAP;
            names[COLUMN_GAP] = "column-gap";
            allowsInherit[COLUMN_GAP] = true;
            shared[COLUMN_GAP] = true;
        
            nameToId[("extent")] = EXTENT;
            names[EXTENT] = "extent";
            allowsInherit[EXTENT] = true;
            shared[EXTENT] = true;
        
            nameToId[("flow-name")] = FLOW_NAME;
            names[FLOW_NAME] = "flow-name";
            shared[FLOW_NAME] = true;
            // FLOW_NAME is the one page master id marked cached, and it is not allowsInherit.
            cached[FLOW_NAME] = true;
        
            nameToId[("force-page-count")] = FORCE_PAGE_COUNT;
            names[FORCE_PAGE_COUNT] = "force-page-count";
            allowsInherit[FORCE_PAGE_COUNT] = true;
            shared[FORCE_PAGE_COUNT] = true;
        
            nameToId[("initial-page-number")] = INITIAL_PAGE_NUMBER;
            names[INITIAL_PAGE_NUMBER] = "initial-page-number";
            allowsInherit[INITIAL_PAGE_NUMBER] = true;
            shared[INITIAL_PAGE_NUMBER] = true;
        
            nameToId[("master-name")] = MASTER_NAME;
            names[MASTER_NAME] = "master-name";
            shared[MASTER_NAME] = true;
        
            nameToId[("master-reference")] = MASTER_REFERENCE;
            names[MASTER_REFERENCE] = "master-reference";
            shared[MASTER_REFERENCE] = true;
        
            nameToId[("maximum-repeats")] = MAXIMUM_REPEATS;
            names[MAXIMUM_REPEATS] = "maximum-repeats";
            allowsInherit[MAXIMUM_REPEATS] = true;
            shared[MAXIMUM_REPEATS] = true;
        
            nameToId[("media-usage")] = MEDIA_USAGE;
            names[MEDIA_USAGE] = "media-usage";
            shared[MEDIA_USAGE] = true;
        
            nameToId[("odd-or-even")] = ODD_OR_EVEN;
            names[ODD_OR_EVEN] = "odd-or-even";
            allowsInherit[ODD_OR_EVEN] = true;
            shared[ODD_OR_EVEN] = true;
        
            nameToId[("page-height")] = PAGE_HEIGHT;
            names[PAGE_HEIGHT] = "page-height";
            allowsInherit[PAGE_HEIGHT] = true;
            shared[PAGE_HEIGHT] = true;
        
            nameToId[("page-position")] = PAGE_POSITION;
            names[PAGE_POSITION] = "page-position";
            allowsInherit[PAGE_POSITION] = true;
            shared[PAGE_POSITION] = true;
        
            nameToId[("page-width")] = PAGE_WIDTH;
            names[PAGE_WIDTH] = "page-width";
            allowsInherit[PAGE_WIDTH] = true;
            shared[PAGE_WIDTH] = true;
        
            nameToId[("precedence")] = PRECEDENCE;
            names[PRECEDENCE] = "precedence";
            allowsInherit[PRECEDENCE] = true;
            shared[PRECEDENCE] = true;
        
            nameToId[("region-name")] = REGION_NAME;
            names[REGION_NAME] = "region-name";
            shared[REGION_NAME] = true;
        
            // tables
            nameToId[("border-after-precedence")] = BORDER_AFTER_PRECEDENCE;
            // BORDER_AFTER_PRECEDENCE, BORDER_BEFORE_PRECEDENCE and BORDER_START_PRECEDENCE have
            // names only, while BORDER_END_PRECEDENCE is shared.
            names[BORDER_AFTER_PRECEDENCE] = "border-after-precedence";

            nameToId[("border-before-precedence")] = BORDER_BEFORE_PRECEDENCE;
            names[BORDER_BEFORE_PRECEDENCE] = "border-before-precedence";
        
            nameToId[("border-collapse")] = BORDER_COLLAPSE;
            names[BORDER_COLLAPSE] = "border-collapse";
            // BORDER_COLLAPSE and BORDER_SEPARATION are inherited and shared without
            // allowsInherit.
            inherited[BORDER_COLLAPSE] = true;
            shared[BORDER_COLLAPSE] = true;
        
            nameToId[("border-end-precedence")] = BORDER_END_PRECEDENCE;
            names[BORDER_END_PRECEDENCE] = "border-end-precedence";
            shared[BORDER_END_PRECEDENCE] = true;
        
            nameToId[("border-separation")] = BORDER_SEPARATION;
            names[BORDER_SEPARATION] = "border-separation";
            inherited[BORDER_SEPARATION] = true;
            shared[BORDER_SEPARATION] = true;
        
            nameToId[("border-start-precedence")] = BORDER_START_PRECEDENCE;
            names[BORDER_START_PRECEDENCE] = "border-start-precedence";
        
            nameToId[("caption-side")] = CAPTION_SIDE;
            names[CAPTION_SIDE] = "caption-side";
            inherited[CAPTION_SIDE] = true;
            allowsInherit[CAPTION_SIDE] = true;
            shared[CAPTION_SIDE] = true;
        
            nameToId[("column-number")] = COLUMN_NUMBER;
            names[COLUMN_NUMBER] = "column-number";

            nameToId[("column-width")] = COLUMN_WIDTH;
            names[COLUMN_WIDTH] = "column-width";
            // COLUMN_WIDTH is cached without being shared or inherited.
            cached[COLUMN_WIDTH] = true; // has conditionality
        
            nameToId[("empty-cells")] = EMPTY_CELLS;
            names[EMPTY_CELLS] = "empty-cells";
        
            nameToId[("ends-row")] = ENDS_ROW;
            names[ENDS_ROW] = "ends-row";
            shared[ENDS_ROW] = true;
        
            nameToId[("number-columns-repeated")] = NUMBER_COLUMNS_REPEATED;
            names[NUMBER_COLUMNS_REPEATED] = "number-columns-repeated";
            shared[NUMBER_COLUMNS_REPEATED] = true;
        
            nameToId[("number-columns-spanned")] = NUMBER_COLUMNS_SPANNED;
            names[NUMBER_COLUMNS_SPANNED] = "number-columns-spanned";
            shared[NUMBER_COLUMNS_SPANNED] = true;
            // NUMBER_COLUMNS_SPANNED and TABLE_LAYOUT are cached as well as shared.
            cached[NUMBER_COLUMNS_SPANNED] = true; // has conditionality
        
            nameToId[("starts-row")] = STARTS_ROW;
            names[STARTS_ROW] = "starts-row";
            shared[STARTS_ROW] = true;
        
            nameToId[("number-rows-spanned")] = NUMBER_ROWS_SPANNED;
            names[NUMBER_ROWS_SPANNED] = "number-rows-spanned";
            shared[NUMBER_ROWS_SPANNED] = true;
        
            nameToId[("table-layout")] = TABLE_LAYOUT;
            names[TABLE_LAYOUT] = "table-layout";
            shared[TABLE_LAYOUT] = true;
            cached[TABLE_LAYOUT] = true; // has conditionality
        
            nameToId[("table-omit-footer-at-break")] = TABLE_OMIT_FOOTER_AT_BREAK;
            names[TABLE_OMIT_FOOTER_AT_BREAK] = "table-omit-footer-at-break";
            shared[TABLE_OMIT_FOOTER_AT_BREAK] = true;
        
            nameToId[("table-omit-header-at-break")] = TABLE_OMIT_HEADER_AT_BREAK;
            names[TABLE_OMIT_HEADER_AT_BREAK] = "table-omit-header-at-break";
            shared[TABLE_OMIT_HEADER_AT_BREAK] = true;
         
            nameToId[("direction")] = DIRECTION;
            names[DIRECTION] = "direction";
            shared[DIRECTION] = true;
        
            nameToId[("glyph-orientation-horizontal")] = GLYPH_ORIENTATION_HORIZONTAL;
            names[GLYPH_ORIENTATION_HORIZONTAL] = "glyph-orientation-horizontal";
            shared[GLYPH_ORIENTATION_HORIZONTAL] = true;
        
            nameToId[("glyph-orientation-vertical")] = GLYPH_ORIENTATION_VERTICAL;
            names[GLYPH_ORIENTATION_VERTICAL] = "glyph-orientation-vertical";
            shared[GLYPH_ORIENTATION_VERTICAL] = true;
        
            nameToId[("text-altitude")] = TEXT_ALTITUDE;
            names[TEXT_ALTITUDE] = "text-altitude";
            allowsInherit[TEXT_ALTITUDE] = true;
        
            nameToId[("text-depth")] = TEXT_DEPTH;
            names[TEXT_DEPTH] = "text-depth";
            allowsInherit[TEXT_DEPTH] = true;
        
            nameToId[("unicode-bidi")] = UNICODE_BIDI;
            names[UNICODE_BIDI] = "unicode-bidi";
            shared[UNICODE_BIDI] = true;
        
            nameToId[("writing-mode")] = WRITING_MODE;
            names[WRITING_MODE] = "writing-mode";
            // WRITING_MODE is inherited and shared but not allowsInherit.
            inherited[WRITING_MODE] = true;
            shared[WRITING_MODE] = true;
        
            nameToId[("content-type")] = CONTENT_TYPE;
            names[CONTENT_TYPE] = "content-type";
            shared[CONTENT_TYPE] = true;
        
            nameToId[("id")] = ID;
            names[ID] = "id";
            // ID sets appendEvenIfNotInherited and no other flag.
            appendEvenIfNotInherited[ID] = true;
        
            nameToId[("index-key")] = INDEX_KEY;
            names[INDEX_KEY] = "index-key";

            nameToId[("ref-index-key")] = REF_INDEX_KEY;
            names[REF_INDEX_KEY] = "ref-index-key";
        
            nameToId[("provisional-label-separation")] = PROVISIONAL_LABEL_SEPARATION;
            names[PROVISIONAL_LABEL_SEPARATION] = "provisional-label-separation";
            allowsInherit[PROVISIONAL_LABEL_SEPARATION] = true;
            shared[PROVISIONAL_LABEL_SEPARATION] = true;
        
            nameToId[("provisional-distance-between-starts")] = PROVISIONAL_DISTANCE_BETWEEN_STARTS;
            names[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = "provisional-distance-between-starts";
            inherited[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
            allowsInherit[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
            shared[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
        
            nameToId[("ref-id")] = REF_ID;
            names[REF_ID] = "ref-id";
            // REF_ID is allowsInherit only, and SRC below it has the same single flag.
            allowsInherit[REF_ID] = true;

            nameToId[("score-spaces")] = SCORE_SPACES;
            names[SCORE_SPACES] = "score-spaces";
            inherited[SCORE_SPACES] = true;
            allowsInherit[SCORE_SPACES] = true;
            shared[SCORE_SPACES] = true;
        
            nameToId[("src")] = SRC;
            names[SRC] = "src";
            allowsInherit[SRC] = true;
        
            nameToId[("visibility")] = VISIBILITY;
            names[VISIBILITY] = "visibility";
            inherited[VISIBILITY] = true;
            allowsInherit[VISIBILITY] = true;
            shared[VISIBILITY] = true;
        
            nameToId[("z-index")] = Z_INDEX;
            names[Z_INDEX] = "z-index";
            allowsInherit[Z_INDEX] = true;
            shared[Z_INDEX] = true;
        
            nameToId[("background")] = BACKGROUND;
            // From here to WHITE_SPACE, the shorthand ids get a map entry and a name and nothing
            // more.
            names[BACKGROUND] = "background";
        
            nameToId[("background-position")] = BACKGROUND_POSITION;
            names[BACKGROUND_POSITION] = "background-position";
        
            nameToId[("border")] = BORDER;
            names[BORDER] = "border";
        
            nameToId[("border-bottom")] = BORDER_BOTTOM;
            names[BORDER_BOTTOM] = "border-bottom";
        
            nameToId[("border-color")] = BORDER_COLOR;
            names[BORDER_COLOR] = "border-color";
        
            nameToId[("border-left")] = BORDER_LEFT;
            names[BORDER_LEFT] = "border-left";
        
            nameToId[("border-right")] = BORDER_RIGHT;
            names[BORDER_RIGHT] = "border-right";
        
            nameToId[("border-style")] = BORDER_STYLE;
            names[BORDER_STYLE] = "border-style";
        
            nameToId[("border-spacing")] = BORDER_SPACING;
            names[BORDER_SPACING] = "border-spacing";
        
            nameToId[("border-top")] = BORDER_TOP;
            names[BORDER_TOP] = "border-top";
        
            nameToId[("border-width")] = BORDER_WIDTH;
            names[BORDER_WIDTH] = "border-width";
        
            nameToId[("text-decoration")] = TEXT_DECORATION;
            names[TEXT_DECORATION] = "text-decoration";
        
            nameToId[("font")] = FONT;
            names[FONT] = "font";
        
            nameToId[("margin")] = MARGIN;
            names[MARGIN] = "margin";
        
            nameToId[("padding")] = PADDING;
            names[PADDING] = "padding";
        
            nameToId[("page-break-after")] = PAGE_BREAK_AFTER;
            names[PAGE_BREAK_AFTER] = "page-break-after";
        
            nameToId[("page-break-before")] = PAGE_BREAK_BEFORE;
            names[PAGE_BREAK_BEFORE] = "page-break-before";

            nameToId[("page-break-inside")] = PAGE_BREAK_INSIDE;
            names[PAGE_BREAK_INSIDE] = "page-break-inside";
        
            nameToId[("position")] = POSITION;
            names[POSITION] = "position";
        
            nameToId[("size")] = SIZE;
            names[SIZE] = "size";
        
            nameToId[("vertical-align")] = VERTICAL_ALIGN;
            names[VERTICAL_ALIGN] = "vertical-align";
        
            nameToId[("white-space")] = WHITE_SPACE;
            names[WHITE_SPACE] = "white-space";
        
            nameToId[("space-minimum")] = SPACE_MINIMUM;
            names[SPACE_MINIMUM] = "space-minimum";
        
            nameToId[("space-maximum")] = SPACE_MAXIMUM;
            names[SPACE_MAXIMUM] = "space-maximum";
        
            nameToId[("space-optimum")] = SPACE_OPTIMUM;
            names[SPACE_OPTIMUM] = "space-optimum";

            nameToId[("space-retain")] = SPACE_RETAIN;
            names[SPACE_RETAIN] = "space-retain";
        
            nameToId[("space-precedence")] = SPACE_PRECEDENCE;
            names[SPACE_PRECEDENCE] = "space-precedence";
            // SPACE_PRECEDENCE is the one space component marked shared.
            shared[SPACE_PRECEDENCE] = true;

            nameToId[("length-conditional-conditionality")] = LENGTH_CONDITIONAL_CONDITIONALITY;
            names[LENGTH_CONDITIONAL_CONDITIONALITY] = "length-conditional-conditionality";
            shared[LENGTH_CONDITIONAL_CONDITIONALITY] = true;
        
            nameToId[("inline-progression-direction")] = INLINE_PROGRESSION_DIRECTION;
            names[INLINE_PROGRESSION_DIRECTION] = "inline-progression-direction";
            shared[INLINE_PROGRESSION_DIRECTION] = true;
            
            nameToId[("block-progression-direction")] = BLOCK_PROGRESSION_DIRECTION;
            names[BLOCK_PROGRESSION_DIRECTION] = "block-progression-direction";
            shared[BLOCK_PROGRESSION_DIRECTION] = true;

            // The link no. to be found in this element (0= 1st qlink, 1=2nd qlink...)
            nameToId[("hyperlinknumber")] = HYPERLINKNUMBER;
            names[HYPERLINKNUMBER] = "hyperlinknumber";
            // HYPERLINKNUMBER is inherited without allowsInherit or shared.
            inherited[HYPERLINKNUMBER] = true;
        
            // meta attributes
        
            nameToId[("subject")] = SUBJECT;
            // The metadata ids from SUBJECT to OPEN set no flags.
            names[SUBJECT] = "subject";
        
            nameToId[("author")] = AUTHOR;
            names[AUTHOR] = "author";
        
            nameToId[("keywords")] = KEYWORDS;
            names[KEYWORDS] = "keywords";
        
            nameToId[("title")] = TITLE;
            names[TITLE] = "title";
        
            nameToId[("creator")] = CREATOR;
            names[CREATOR] = "creator";
            
            // Name of the mode in which the document should be displayed.
            nameToId[("page-mode")] = PAGE_MODE;
            names[PAGE_MODE] = "page-mode";
                
            // The explicit dpi setting
            nameToId[("dpi")] = DPI;
            names[DPI] = "dpi";
                
            nameToId[("open")] = OPEN;
            names[OPEN] = "open";
        
            nameToId[("kern")] = KERN;
            names[KERN] = "kern";
            // KERN is inherited without allowsInherit or shared.
            inherited[KERN] = true;
        
            // Counters
            nameToId[("counter-name")] = COUNTER_NAME;
            // Counter, score color and within ids get names only.
            names[COUNTER_NAME] = "counter-name";
        
            nameToId[("counter-post-increment")] = COUNTER_POST_INCREMENT;
            names[COUNTER_POST_INCREMENT] = "counter-post-increment";
        
            nameToId[("counter-pre-increment")] = COUNTER_PRE_INCREMENT;
            names[COUNTER_PRE_INCREMENT] = "counter-pre-increment";
        
            nameToId[("counter-initial-value")] = COUNTER_INITIAL_VALUE;
            names[COUNTER_INITIAL_VALUE] = "counter-initial-value";
        
            nameToId[("underline-score-color")] = UNDERLINE_SCORE_COLOR;
            names[UNDERLINE_SCORE_COLOR] = "underline-score-color";
        
            nameToId[("overline-score-color")] = OVERLINE_SCORE_COLOR;
            names[OVERLINE_SCORE_COLOR] = "overline-score-color";
        
            nameToId[("through-score-color")] = THROUGH_SCORE_COLOR;
            names[THROUGH_SCORE_COLOR] = "through-score-color";
        
            nameToId[("within-column")] = WITHIN_COLUMN;
            names[WITHIN_COLUMN] = "within-column";
        
            nameToId[("within-page")] = WITHIN_PAGE;
            names[WITHIN_PAGE] = "within-page";
        
            nameToId[("within-line")] = WITHIN_LINE;
            names[WITHIN_LINE] = "within-line";
        
            nameToId[("minimum")] = MINIMUM;
            // The key here is the bare word "minimum", not "space-minimum", which maps to
            // SPACE_MINIMUM instead.
            names[MINIMUM] = "minimum";
        
            nameToId[("maximum")] = MAXIMUM;
            names[MAXIMUM] = "maximum";
        
            nameToId[("optimum")] = OPTIMUM;
            names[OPTIMUM] = "optimum";
        
            nameToId[("conditionality")] = CONDITIONALITY;
            names[CONDITIONALITY] = "conditionality";
        
            nameToId[("length")] = LENGTH;
            names[LENGTH] = "length";
    
            // range support for attribute size lists
            nameToId[("range-minimum")] = RANGE_MINIMUM;
            names[RANGE_MINIMUM] = "range-minimum";
        
            nameToId[("range-maximum")] = RANGE_MAXIMUM;
            names[RANGE_MAXIMUM] = "range-maximum";
        
            nameToId[("range-optimum")] = RANGE_OPTIMUM;
            names[RANGE_OPTIMUM] = "range-optimum";
        
            nameToId[("bsep-block-progression-direction")] = BSEP_BLOCK_PROGRESSION_DIRECTION;
            // The two bsep ids get names only.
            names[BSEP_BLOCK_PROGRESSION_DIRECTION] = "bsep-block-progression-direction";
        
            nameToId[("bsep-inline-progression-direction")] = BSEP_INLINE_PROGRESSION_DIRECTION;
            names[BSEP_INLINE_PROGRESSION_DIRECTION] = "bsep-inline-progression-direction";
        
            nameToId[("ibex-warning-on-overflow")] = IBEX_WARNING_ON_OVERFLOW;
            // This key has no colon, unlike the "ibex:" keys that follow, so it is found under its
            // plain hyphenated name.
            names[IBEX_WARNING_ON_OVERFLOW] = "ibex-warning-on-overflow";
        
            nameToId[("ibex:bleed-top-width")] = IBEX_BLEED_TOP_WIDTH;
            names[IBEX_BLEED_TOP_WIDTH] = "ibex:bleed-top-width";
            // The four side bleed widths are allowsInherit and shared.
            allowsInherit[IBEX_BLEED_TOP_WIDTH] = true;
            shared[IBEX_BLEED_TOP_WIDTH] = true;
        
            nameToId[("ibex:bleed-left-width")] = IBEX_BLEED_LEFT_WIDTH;
            names[IBEX_BLEED_LEFT_WIDTH] = "ibex:bleed-left-width";
            allowsInherit[IBEX_BLEED_LEFT_WIDTH] = true;
            shared[IBEX_BLEED_LEFT_WIDTH] = true;
        
            nameToId[("ibex:bleed-bottom-width")] = IBEX_BLEED_BOTTOM_WIDTH;
            names[IBEX_BLEED_BOTTOM_WIDTH] = "ibex:bleed-bottom-width";
            allowsInherit[IBEX_BLEED_BOTTOM_WIDTH] = true;
            shared[IBEX_BLEED_BOTTOM_WIDTH] = true;
        
            nameToId[("ibex:bleed-right-width")] = IBEX_BLEED_RIGHT_WIDTH;
            names[IBEX_BLEED_RIGHT_WIDTH] = "ibex:bleed-right-width";
            allowsInherit[IBEX_BLEED_RIGHT_WIDTH] = true;
            shared[IBEX_BLEED_RIGHT_WIDTH] = true;
        
            nameToId[("ibex:bleed-width")] = IBEX_BLEED_WIDTH;
            // IBEX_BLEED_WIDTH gets a name only, unlike the four side bleed ids before it.
            names[IBEX_BLEED_WIDTH] = "ibex:bleed-width";
        
            nameToId[("ibex:trim-top-width")] = IBEX_TRIM_TOP_WIDTH;
            names[IBEX_TRIM_TOP_WIDTH] = "ibex:trim-top-width";
            allowsInherit[IBEX_TRIM_TOP_WIDTH] = true;
            shared[IBEX_TRIM_TOP_WIDTH] = true;
        
            nameToId[("ibex:trim-left-width")] = IBEX_TRIM_LEFT_WIDTH;
            names[IBEX_TRIM_LEFT_WIDTH] = "ibex:trim-left-width";
            allowsInherit[IBEX_TRIM_LEFT_WIDTH] = true;
            shared[IBEX_TRIM_LEFT_WIDTH] = true;
        
            nameToId[("ibex:trim-bottom-width")] = IBEX_TRIM_BOTTOM_WIDTH;
            names[IBEX_TRIM_BOTTOM_WIDTH] = "ibex:trim-bottom-width";
            allowsInherit[IBEX_TRIM_BOTTOM_WIDTH] = true;
            shared[IBEX_TRIM_BOTTOM_WIDTH] = true;
        
            nameToId[("ibex:trim-right-width")] = IBEX_TRIM_RIGHT_WIDTH;
            names[IBEX_TRIM_RIGHT_WIDTH] = "ibex:trim-right-width";
            allowsInherit[IBEX_TRIM_RIGHT_WIDTH] = true;
            shared[IBEX_TRIM_RIGHT_WIDTH] = true;
        
            nameToId[("ibex:trim-width")] = IBEX_TRIM_WIDTH;
            // IBEX_TRIM_WIDTH likewise gets a name only, unlike the four side trim ids.
            names[IBEX_TRIM_WIDTH] = "ibex:trim-width";
        
            nameToId[("ibex:overprint-stroking")] = IBEX_OVERPRINT_STROKING;
            names[IBEX_OVERPRINT_STROKING] = "ibex:overprint-stroking";
            // The overprint ids are shared only.
            shared[IBEX_OVERPRINT_STROKING] = true;
        
            nameToId[("ibex:overprint-nonstroking")] = IBEX_OVERPRINT_NONSTROKING;
            names[IBEX_OVERPRINT_NONSTROKING] = "ibex:overprint-nonstroking";
            shared[IBEX_OVERPRINT_NONSTROKING] = true;
        
            nameToId[("ibex:overprint-mode")] = IBEX_OVERPRINT_MODE;
            names[IBEX_OVERPRINT_MODE] = "ibex:overprint-mode";
            // IBEX_OVERPRINT_MODE, id 304, is the last registration and fills the last slot of
            // every array sized by MAX.
            shared[IBEX_OVERPRINT_MODE] = true;
        
        }
    }
}
