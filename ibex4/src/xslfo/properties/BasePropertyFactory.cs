/*
 * Builds the lookup tables that describe each formatting property by a fixed integer id. The
 * constructor fills parallel arrays indexed by that id: the property's name, a set of boolean
 * flags, and, for writing-mode-relative properties, the absolute id each one maps to in the two
 * directions. It also stores a reflected constructor per id that takes a RenderingContext.
 * nameToId and names give lookup in both directions between attribute name and id. A concrete
 * subclass supplies makeSingleSharedInstance, and the separate public call
 * populateSharedProperties asks it for one instance per listed id, keeping each non-null result,
 * set read-only, in _sharedProperties. Until that call is made, _sharedProperties stays all null.
 */
namespace xslfo.properties
{
	using xslfo.collections;
	using xslfo.datatypes;
	using xslfo.properties.generated;
	using xslfo.properties.expr;
	using xslfo.properties.lists;
	using xslfo.properties.numeric;
	using xslfo.properties.numeric.area;
	using xslfo.properties.numeric.color;
	using xslfo.properties.numeric.relative;
	using xslfo.properties.special;
	using xslfo.properties.textDecoration;
	using xslfo.renderer;
	using xslfo.util;
	
	/// <summary>
	/// Abstract because the one step that creates property objects for sharing,
	/// makeSingleSharedInstance, is left to subclasses; everything else is table data. All the
	/// tables are instance fields, so every factory object builds and holds its own copy. The
	/// constructor fills the tables. _sharedProperties is filled only when populateSharedProperties
	/// runs. Each array is indexed directly by a property id, with no bounds check of its own, so
	/// an id that is not one of the constants below must not be used as an index.
	/// </summary>
	internal abstract class BasePropertyFactory
	{
		
		#region Property ids
		/// <summary>
		/// Ids start at 1, so index 0 of every per-id array is never written and keeps its default
		/// of false, null or 0. The values run without gaps from 1 to 230 and then jump to 253. No
		/// constant uses 231 to 252, 296 or 301. The largest id, 304, must stay below the
		/// 305-element length of the arrays in the Variables region. An id of 305 or more would
		/// make the constructor throw IndexOutOfRangeException on its first write to that slot.
		/// </summary>
		public const int SOURCE_DOCUMENT = 1;
		public const int ROLE = 2;
		public const int ABSOLUTE_POSITION = 3;
		public const int TOP = 4;
		public const int RIGHT = 5;
		public const int BOTTOM = 6;
		public const int LEFT = 7;
		/// <summary>
		/// Ids 8 to 25 are the aural group. In the constructor they get only a map entry and a
		/// name, with every flag left false. They are not relative, inherited, shared or cached,
		/// and they have no lrtb or rltb target. populateSharedProperties still asks the subclass
		/// for an instance of each of them, because that method does not read the shared flags.
		/// </summary>
		public const int AZIMUTH = 8;
		public const int CUE_AFTER = 9;
		public const int CUE_BEFORE = 10;
		public const int ELEVATION = 11;
		public const int PAUSE_AFTER = 12;
		public const int PAUSE_BEFORE = 13;
		public const int PITCH = 14;
		public const int PITCH_RANGE = 15;
		public const int PLAY_DURING = 16;
		public const int RICHNESS = 17;
		public const int SPEAK = 18;
		public const int SPEAK_HEADER = 19;
		public const int SPEAK_NUMERAL = 20;
		public const int SPEAK_PUNCTUATION = 21;
		public const int SPEAK_RATE = 22;
		public const int STRESS = 23;
		public const int VOICE_FAMILY = 24;
		public const int VOLUME = 25;
		/// <summary>
		/// Ids 26 to 31 are the background group. All six get the same two flags in the
		/// constructor, allowsInherit and shared, and none is marked inherited. They are
		/// contiguous, so their order in this list matches their order in every other block of the
		/// file.
		/// </summary>
		public const int BACKGROUND_ATTACHMENT = 26;
		public const int BACKGROUND_COLOR = 27;
		public const int BACKGROUND_IMAGE = 28;
		public const int BACKGROUND_REPEAT = 29;
		public const int BACKGROUND_POSITION_HORIZONTAL = 30;
		public const int BACKGROUND_POSITION_VERTICAL = 31;
		/// <summary>
		/// Ids 32 to 43 are the writing-mode-relative border sides (before, after, start, end),
		/// each in color, style and width order. Ids 44 to 55 are the absolute sides (top, bottom,
		/// left, right) in the same color, style, width order. The constructor points each relative
		/// id at an absolute one through lrtb and rltb. For example, BORDER_START_WIDTH (40) maps
		/// to BORDER_LEFT_WIDTH (52) in lrtb and to BORDER_RIGHT_WIDTH (55) in rltb. Renumbering
		/// either block must keep the pairs aligned by hand.
		/// </summary>
		public const int BORDER_BEFORE_COLOR = 32;
		public const int BORDER_BEFORE_STYLE = 33;
		public const int BORDER_BEFORE_WIDTH = 34;
		public const int BORDER_AFTER_COLOR = 35;
		public const int BORDER_AFTER_STYLE = 36;
		public const int BORDER_AFTER_WIDTH = 37;
		public const int BORDER_START_COLOR = 38;
		public const int BORDER_START_STYLE = 39;
		public const int BORDER_START_WIDTH = 40;
		public const int BORDER_END_COLOR = 41;
		public const int BORDER_END_STYLE = 42;
		public const int BORDER_END_WIDTH = 43;
		public const int BORDER_TOP_COLOR = 44;
		public const int BORDER_TOP_STYLE = 45;
		public const int BORDER_TOP_WIDTH = 46;
		public const int BORDER_BOTTOM_COLOR = 47;
		public const int BORDER_BOTTOM_STYLE = 48;
		public const int BORDER_BOTTOM_WIDTH = 49;
		public const int BORDER_LEFT_COLOR = 50;
		public const int BORDER_LEFT_STYLE = 51;
		public const int BORDER_LEFT_WIDTH = 52;
		public const int BORDER_RIGHT_COLOR = 53;
		public const int BORDER_RIGHT_STYLE = 54;
		public const int BORDER_RIGHT_WIDTH = 55;
		/// <summary>
		/// Padding follows the same split as the borders. Ids 56 to 59 are the relative sides, and
		/// 60 to 63 are the absolute top, bottom, left and right. For example, PADDING_END (59)
		/// maps to PADDING_RIGHT (63) in lrtb and to PADDING_LEFT (62) in rltb. Only the relative
		/// four get lrtb and rltb entries.
		/// </summary>
		public const int PADDING_BEFORE = 56;
		public const int PADDING_AFTER = 57;
		public const int PADDING_START = 58;
		public const int PADDING_END = 59;
		public const int PADDING_TOP = 60;
		public const int PADDING_BOTTOM = 61;
		public const int PADDING_LEFT = 62;
		public const int PADDING_RIGHT = 63;
		/// <summary>
		/// Ids 64 to 71 are the font group. Their flags differ from one id to the next. font-family
		/// carries inherited, allowsInherit, shared and cached. font-size has the same set without
		/// shared. font-stretch and font-size-adjust have only shared.
		/// </summary>
		public const int FONT_FAMILY = 64;
		public const int FONT_SELECTION_STRATEGY = 65;
		public const int FONT_SIZE = 66;
		public const int FONT_STRETCH = 67;
		public const int FONT_SIZE_ADJUST = 68;
		public const int FONT_STYLE = 69;
		public const int FONT_VARIANT = 70;
		public const int FONT_WEIGHT = 71;
		public const int COUNTRY = 72;
		public const int LANGUAGE = 73;
		public const int SCRIPT = 74;
		public const int HYPHENATE = 75;
		public const int HYPHENATION_CHARACTER = 76;
		public const int HYPHENATION_PUSH_CHARACTER_COUNT = 77;
		public const int HYPHENATION_REMAIN_CHARACTER_COUNT = 78;
		public const int HYPHENATION_LADDER_COUNT = 79;
		/// <summary>
		/// The four margins have only absolute ids. No relative margin id exists in this list, and
		/// none of these four gets an lrtb or rltb target, so they are never the result of a
		/// writing-mode lookup.
		/// </summary>
		public const int MARGIN_TOP = 80;
		public const int MARGIN_BOTTOM = 81;
		public const int MARGIN_LEFT = 82;
		public const int MARGIN_RIGHT = 83;
		/// <summary>
		/// Ids 84 to 89 mix space and indent properties. space-before, space-after, space-end and
		/// space-start get only allowsInherit. start-indent and end-indent also get inherited and
		/// shared. None of the six is marked relative despite the start and end wording, so lrtb
		/// and rltb hold 0 for all of them.
		/// </summary>
		public const int SPACE_BEFORE = 84;
		public const int SPACE_AFTER = 85;
		public const int START_INDENT = 86;
		public const int END_INDENT = 87;
		public const int SPACE_END = 88;
		public const int SPACE_START = 89;
		public const int RELATIVE_POSITION = 90;
		public const int ALIGNMENT_ADJUST = 91;
		public const int ALIGNMENT_BASELINE = 92;
		public const int BASELINE_SHIFT = 93;
		public const int DISPLAY_ALIGN = 94;
		public const int DOMINANT_BASELINE = 95;
		public const int RELATIVE_ALIGN = 96;
		/// <summary>
		/// block-progression-dimension (97) and inline-progression-dimension (101) are the only
		/// relative ids outside the border and padding groups. They map to HEIGHT (100) and WIDTH
		/// (108) respectively, with the same target in both tables.
		/// </summary>
		public const int BLOCK_PROGRESSION_DIMENSION = 97;
		public const int CONTENT_HEIGHT = 98;
		public const int CONTENT_WIDTH = 99;
		public const int HEIGHT = 100;
		public const int INLINE_PROGRESSION_DIMENSION = 101;
		public const int MAX_HEIGHT = 102;
		public const int MAX_WIDTH = 103;
		public const int MIN_HEIGHT = 104;
		public const int MIN_WIDTH = 105;
		public const int SCALING = 106;
		public const int SCALING_METHOD = 107;
		public const int WIDTH = 108;
		public const int HYPHENATION_KEEP = 109;
		public const int LAST_LINE_END_INDENT = 110;
		public const int LINE_HEIGHT = 111;
		public const int LINE_HEIGHT_SHIFT_ADJUSTMENT = 112;
		public const int LINE_STACKING_STRATEGY = 113;
		public const int LINEFEED_TREATMENT = 114;
		public const int WHITE_SPACE_TREATMENT = 115;
		public const int TEXT_ALIGN = 116;
		public const int TEXT_ALIGN_LAST = 117;
		public const int TEXT_INDENT = 118;
		public const int WHITE_SPACE_COLLAPSE = 119;
		public const int WRAP_OPTION = 120;
		public const int CHARACTER = 121;
		public const int LETTER_SPACING = 122;
		public const int SUPPRESS_AT_LINE_BREAK = 123;
		/// <summary>
		/// The three text-decoration parts each have their own id, and each is inherited,
		/// allowsInherit and shared. They are not one combined property, so code that handles
		/// decoration deals with three separate table slots.
		/// </summary>
		public const int TEXT_DECORATION_UNDERLINE = 124;
		public const int TEXT_DECORATION_OVERLINE = 125;
		public const int TEXT_DECORATION_LINE_THROUGH = 126;
		public const int TEXT_SHADOW = 127;
		public const int TEXT_TRANSFORM = 128;
		public const int TREAT_AS_WORD_SPACE = 129;
		public const int WORD_SPACING = 130;
		public const int COLOR = 131;
		public const int COLOR_PROFILE_NAME = 132;
		public const int RENDERING_INTENT = 133;
		public const int CLEAR = 134;
		public const int FLOAT = 135;
		public const int INTRUSION_DISPLACE = 136;
		/// <summary>
		/// Ids 137 to 143 are the break, keep, orphans and widows group. The five break and keep
		/// ids get allowsInherit and shared. orphans and widows also get inherited.
		/// </summary>
		public const int BREAK_AFTER = 137;
		public const int BREAK_BEFORE = 138;
		public const int KEEP_TOGETHER = 139;
		public const int KEEP_WITH_NEXT = 140;
		public const int KEEP_WITH_PREVIOUS = 141;
		public const int ORPHANS = 142;
		public const int WIDOWS = 143;
		public const int CLIP = 144;
		public const int OVERFLOW = 145;
		public const int REFERENCE_ORIENTATION = 146;
		public const int SPAN = 147;
		public const int LEADER_ALIGNMENT = 148;
		public const int LEADER_PATTERN = 149;
		public const int LEADER_PATTERN_WIDTH = 150;
		public const int LEADER_LENGTH = 151;
		public const int RULE_STYLE = 152;
		public const int RULE_THICKNESS = 153;
		/// <summary>
		/// Ids 154 to 167 are the dynamic-content and link group. Only the two destination ids, 159
		/// and 161, get a flag: appendEvenIfNotInherited. The rest get a name and a map entry only.
		/// </summary>
		public const int ACTIVE_STATE = 154;
		public const int AUTO_RESTORE = 155;
		public const int CASE_NAME = 156;
		public const int CASE_TITLE = 157;
		public const int DESTINATION_PLACEMENT_OFFSET = 158;
		public const int EXTERNAL_DESTINATION = 159;
		public const int INDICATE_DESTINATION = 160;
		public const int INTERNAL_DESTINATION = 161;
		public const int SHOW_DESTINATION = 162;
		public const int STARTING_STATE = 163;
		public const int SWITCH_TO = 164;
		public const int TARGET_PRESENTATION_CONTEXT = 165;
		public const int TARGET_PROCESSING_CONTEXT = 166;
		public const int TARGET_STYLESHEET = 167;
		public const int MARKER_CLASS_NAME = 168;
		public const int RETRIEVE_CLASS_NAME = 169;
		public const int RETRIEVE_POSITION = 170;
		public const int RETRIEVE_BOUNDARY = 171;
		public const int RETRIEVE_POSITION_WITHIN_TABLE = 172;
		public const int RETRIEVE_BOUNDARY_WITHIN_TABLE = 173;
		/// <summary>
		/// Ids 174 to 194 cover number formatting and page layout. In the constructor they get
		/// shared, or shared together with allowsInherit. flow-name (182) also gets cached.
		/// </summary>
		public const int FORMAT = 174;
		public const int GROUPING_SEPARATOR = 175;
		public const int GROUPING_SIZE = 176;
		public const int LETTER_VALUE = 177;
		public const int BLANK_OR_NOT_BLANK = 178;
		public const int COLUMN_COUNT = 179;
		public const int COLUMN_GAP = 180;
		public const int EXTENT = 181;
		public const int FLOW_NAME = 182;
		public const int FORCE_PAGE_COUNT = 183;
		public const int INITIAL_PAGE_NUMBER = 184;
		public const int MASTER_NAME = 185;
		public const int MASTER_REFERENCE = 186;
		public const int MAXIMUM_REPEATS = 187;
		public const int MEDIA_USAGE = 188;
		public const int ODD_OR_EVEN = 189;
		public const int PAGE_HEIGHT = 190;
		public const int PAGE_POSITION = 191;
		public const int PAGE_WIDTH = 192;
		public const int PRECEDENCE = 193;
		public const int REGION_NAME = 194;
		/// <summary>
		/// Ids 195 to 212 are the table group. The four border precedence ids are not flagged
		/// alike: only border-end-precedence (198) is shared. column-width (203) is cached but not
		/// shared, and number-columns-spanned and table-layout are both shared and cached.
		/// </summary>
		public const int BORDER_AFTER_PRECEDENCE = 195;
		public const int BORDER_BEFORE_PRECEDENCE = 196;
		public const int BORDER_COLLAPSE = 197;
		public const int BORDER_END_PRECEDENCE = 198;
		public const int BORDER_SEPARATION = 199;
		public const int BORDER_START_PRECEDENCE = 200;
		public const int CAPTION_SIDE = 201;
		public const int COLUMN_NUMBER = 202;
		public const int COLUMN_WIDTH = 203;
		public const int EMPTY_CELLS = 204;
		public const int ENDS_ROW = 205;
		public const int NUMBER_COLUMNS_REPEATED = 206;
		public const int NUMBER_COLUMNS_SPANNED = 207;
		public const int STARTS_ROW = 208;
		public const int NUMBER_ROWS_SPANNED = 209;
		public const int TABLE_LAYOUT = 210;
		public const int TABLE_OMIT_FOOTER_AT_BREAK = 211;
		public const int TABLE_OMIT_HEADER_AT_BREAK = 212;
		public const int DIRECTION = 213;
		public const int GLYPH_ORIENTATION_HORIZONTAL = 214;
		public const int GLYPH_ORIENTATION_VERTICAL = 215;
		public const int TEXT_ALTITUDE = 216;
		public const int TEXT_DEPTH = 217;
		public const int UNICODE_BIDI = 218;
		public const int WRITING_MODE = 219;
		public const int CONTENT_TYPE = 220;
		public const int ID = 221;
		public const int INDEX_KEY = 222;
		public const int REF_INDEX_KEY = 223;
		public const int PROVISIONAL_LABEL_SEPARATION = 224;
		public const int PROVISIONAL_DISTANCE_BETWEEN_STARTS = 225;
		public const int REF_ID = 226;
		public const int SCORE_SPACES = 227;
		public const int SRC = 228;
		public const int VISIBILITY = 229;
		public const int Z_INDEX = 230;
		/// <summary>
		/// Ids 253 to 260 start after the gap that ends at 230. space-minimum, space-maximum,
		/// space-optimum and space-retain get a name and a constructor but no flags.
		/// space-precedence, length-conditional-conditionality and the two progression-direction
		/// ids get only shared.
		/// </summary>
		public const int SPACE_MINIMUM = 253;
		public const int SPACE_MAXIMUM = 254;
		public const int SPACE_OPTIMUM = 255;
		public const int SPACE_RETAIN = 256;
		public const int SPACE_PRECEDENCE = 257;
		public const int LENGTH_CONDITIONAL_CONDITIONALITY = 258;
		public const int INLINE_PROGRESSION_DIRECTION = 259;
		public const int BLOCK_PROGRESSION_DIRECTION = 260;
		/// <summary>
		/// HYPERLINKNUMBER (261) gets inherited and nothing else. Its constructor comes from the
		/// special namespace rather than the generated one. It is also not among the ids that
		/// populateSharedProperties requests, so its _sharedProperties slot keeps its default.
		/// </summary>
		public const int HYPERLINKNUMBER = 261;
		/// <summary>
		/// Ids 262 to 269 are document-level entries such as subject, author, keywords and title.
		/// None of them gets a flag in the constructor, but each gets a generated constructor and a
		/// shared-instance request.
		/// </summary>
		public const int SUBJECT = 262;
		public const int AUTHOR = 263;
		public const int KEYWORDS = 264;
		public const int TITLE = 265;
		public const int CREATOR = 266;
		public const int PAGE_MODE = 267;
		public const int DPI = 268;
		public const int OPEN = 269;
		public const int KERN = 270;
		public const int COUNTER_NAME = 271;
		public const int COUNTER_POST_INCREMENT = 272;
		public const int COUNTER_PRE_INCREMENT = 273;
		public const int COUNTER_INITIAL_VALUE = 274;
		/// <summary>
		/// Ids 275 to 285 get a name and a map entry in the constructor, but none of them is
		/// assigned a constructor there, and populateSharedProperties does not request them. Their
		/// _constructors and _sharedProperties slots therefore stay null.
		/// </summary>
		public const int UNDERLINE_SCORE_COLOR = 275;
		public const int OVERLINE_SCORE_COLOR = 276;
		public const int THROUGH_SCORE_COLOR = 277;
		public const int WITHIN_COLUMN = 278;
		public const int WITHIN_PAGE = 279;
		public const int WITHIN_LINE = 280;
		public const int MINIMUM = 281;
		public const int MAXIMUM = 282;
		public const int OPTIMUM = 283;
		public const int CONDITIONALITY = 284;
		public const int LENGTH = 285;
		/// <summary>
		/// Ids 286 to 291 do get constructors and shared-instance requests, although they have no
		/// flags. 289 and 290 are the two bsep direction ids, and 291 is the overflow-warning id
		/// whose key carries a hyphenated prefix.
		/// </summary>
		public const int RANGE_MINIMUM = 286;
		public const int RANGE_MAXIMUM = 287;
		public const int RANGE_OPTIMUM = 288;
		public const int BSEP_BLOCK_PROGRESSION_DIRECTION = 289;
		public const int BSEP_INLINE_PROGRESSION_DIRECTION = 290;
		public const int WARNING_ON_OVERFLOW = 291;
		/// <summary>
		/// Ids 292 to 304 are the prefixed page bleed, trim and overprint ids. The four bleed ids
		/// run 292 to 295. The trim ids skip 296 and run 297 to 300, and the overprint ids skip 301
		/// and run 302 to 304. OVERPRINT_MODE (304) is the highest id, the last index the
		/// 305-length arrays can hold.
		/// </summary>
		public const int BLEED_TOP_WIDTH = 292;
		public const int BLEED_LEFT_WIDTH = 293;
		public const int BLEED_BOTTOM_WIDTH = 294;
		public const int BLEED_RIGHT_WIDTH = 295;
		public const int TRIM_TOP_WIDTH = 297;
		public const int TRIM_LEFT_WIDTH = 298;
		public const int TRIM_BOTTOM_WIDTH = 299;
		public const int TRIM_RIGHT_WIDTH = 300;
		public const int OVERPRINT_STROKING = 302;
		public const int OVERPRINT_NONSTROKING = 303;
		public const int OVERPRINT_MODE = 304;
		#endregion Property ids
		
		#region Variables
		/// <summary>
		/// The length 305 is one more than the highest id, 304, so it covers indices 0 to 304.
		/// relative[id] is true for exactly the 18 ids that also receive lrtb and rltb entries:
		/// twelve border sides, four padding sides, and the two progression dimensions. A reader
		/// can test this flag before trusting a nonzero mapping.
		/// </summary>
		public bool[] relative = new bool[305];
		/// <summary>
		/// Keys are attribute names and values are boxed System.Int16 ids, because the constructor
		/// casts each int constant before storing it. A caller reading a value back must unbox it
		/// as short first. Unboxing a boxed short directly as int throws InvalidCastException. Each
		/// name is written once, so a repeated key would replace the earlier id.
		/// </summary>
		public GenericMap nameToId = new GenericMap();
		/// <summary>
		/// Set in the constructor for the properties listed as inherited, such as font-family,
		/// color, line-height and writing-mode. This flag is set independently of allowsInherit.
		/// Some ids have inherited without allowsInherit, for example baseline-shift,
		/// text-transform, border-collapse, writing-mode and kern.
		/// </summary>
		public bool[] inherited = new bool[305];
		/// <summary>
		/// True for only three ids: external-destination, internal-destination and id. None of them
		/// is marked inherited.
		/// </summary>
		public bool[] appendEvenIfNotInherited = new bool[305];
		/// <summary>
		/// Many ids have this flag without inherited, for example the background, border, padding,
		/// margin and page-size groups. Every flag array defaults to false, so an id never
		/// mentioned in the constructor reads false here.
		/// </summary>
		public bool[] allowsInherit = new bool[305];
		/// <summary>
		/// Set for many ids, but populateSharedProperties never reads it. That method requests an
		/// instance for every id in its own list, whether this flag is true or false. The flag is
		/// therefore data for other readers, not a filter on what gets populated.
		/// </summary>
		public bool[] shared = new bool[305];
		/// <summary>
		/// True for seven ids: font-family, font-size, text-align, flow-name, column-width,
		/// number-columns-spanned and table-layout. Several of these are not shared, so cached and
		/// shared are set independently.
		/// </summary>
		public bool[] cached = new bool[305];
		/// <summary>
		/// The reverse of nameToId: the attribute name for each id. Slot 0, the gap ids 231 to 252,
		/// and 296 and 301 stay null. Any code turning an arbitrary index back into a name can get
		/// null there.
		/// </summary>
		public string[] names = new string[305];
		/// <summary>
		/// For each relative id, the absolute id it becomes under a left-to-right, top-to-bottom
		/// writing mode. For every other id the value is 0, and no property uses id 0. The
		/// assignments store int constants into a short array, which compiles only because each
		/// constant fits in a short.
		/// </summary>
		public short[] lrtb = new short[305];
		/// <summary>
		/// The right-to-left counterpart of lrtb. It differs from lrtb only for the start and end
		/// ids, which swap left and right. For example, BORDER_END_COLOR (41) is BORDER_RIGHT_COLOR
		/// (53) in lrtb but BORDER_LEFT_COLOR (50) here. Before and after map the same way in both
		/// tables.
		/// </summary>
		public short[] rltb = new short[305];
		/// <summary>
		/// Holds, per id, the public instance constructor that takes a single RenderingContext,
		/// found by reflection in the constructor. A slot is null if the type has no such
		/// constructor, if the id is never assigned, or if an earlier line in the shared try block
		/// threw.
		/// </summary>
		public System.Reflection.ConstructorInfo[] _constructors = new System.Reflection.ConstructorInfo[305];
		/// <summary>
		/// One instance per id, filled only by populateSharedProperties with whatever
		/// makeSingleSharedInstance returned. It is protected, so subclasses read it directly. It
		/// is all null until populateSharedProperties runs.
		/// </summary>
		protected Property[] _sharedProperties = new Property[305];		
		#endregion Variables
		
		#region Constructors
		/// <summary>
		/// Fills the tables in two phases. The first phase writes the map entry, name, flags and
		/// writing-mode targets for each id. The second phase reflects constructors inside one try
		/// block. Only true values and nonzero targets are written, so anything not mentioned for
		/// an id keeps its default. Each block writes only its own index, so the blocks can be
		/// reordered freely. A repeated nameToId key, however, would silently replace the earlier
		/// id. The cast to Int16 is checked at compile time, so an id constant too large for a
		/// short would not compile.
		/// </summary>
		public BasePropertyFactory()
		{
			// source-document (1) and role (2) show the minimal pattern: a map entry, a name, and
			// allowsInherit alone. They are not shared or inherited.
			nameToId["source-document"] = (System.Int16) SOURCE_DOCUMENT;
			names[SOURCE_DOCUMENT] = "source-document";
			allowsInherit[SOURCE_DOCUMENT] = true;
			
			nameToId["role"] = (System.Int16) ROLE;
			names[ROLE] = "role";
			allowsInherit[ROLE] = true;
			
			// absolute-position and the four offsets top, right, bottom and left (ids 3 to 7) each
			// get allowsInherit and shared, but not inherited.
			nameToId["absolute-position"] = (System.Int16) ABSOLUTE_POSITION;
			names[ABSOLUTE_POSITION] = "absolute-position";
			allowsInherit[ABSOLUTE_POSITION] = true;
			shared[ABSOLUTE_POSITION] = true;
			
			nameToId["top"] = (System.Int16) TOP;
			names[TOP] = "top";
			allowsInherit[TOP] = true;
			shared[TOP] = true;
			
			nameToId["right"] = (System.Int16) RIGHT;
			names[RIGHT] = "right";
			allowsInherit[RIGHT] = true;
			shared[RIGHT] = true;
			
			nameToId["bottom"] = (System.Int16) BOTTOM;
			names[BOTTOM] = "bottom";
			allowsInherit[BOTTOM] = true;
			shared[BOTTOM] = true;
			
			nameToId["left"] = (System.Int16) LEFT;
			names[LEFT] = "left";
			allowsInherit[LEFT] = true;
			shared[LEFT] = true;
			
			// From azimuth (8) through volume (25), each block has only the two lookup lines. With
			// no flag written, each flag reads false for these ids.
			nameToId["azimuth"] = (System.Int16) AZIMUTH;
			names[AZIMUTH] = "azimuth";
			
			nameToId["cue-after"] = (System.Int16) CUE_AFTER;
			names[CUE_AFTER] = "cue-after";
			
			nameToId["cue-before"] = (System.Int16) CUE_BEFORE;
			names[CUE_BEFORE] = "cue-before";
			
			nameToId["elevation"] = (System.Int16) ELEVATION;
			names[ELEVATION] = "elevation";
			
			nameToId["pause-after"] = (System.Int16) PAUSE_AFTER;
			names[PAUSE_AFTER] = "pause-after";
			
			nameToId["pause-before"] = (System.Int16) PAUSE_BEFORE;
			names[PAUSE_BEFORE] = "pause-before";
			
			nameToId["pitch"] = (System.Int16) PITCH;
			names[PITCH] = "pitch";
			
			nameToId["pitch-range"] = (System.Int16) PITCH_RANGE;
			names[PITCH_RANGE] = "pitch-range";
			
			nameToId["play-during"] = (System.Int16) PLAY_DURING;
			names[PLAY_DURING] = "play-during";
			
			nameToId["richness"] = (System.Int16) RICHNESS;
			names[RICHNESS] = "richness";
			
			nameToId["speak"] = (System.Int16) SPEAK;
			names[SPEAK] = "speak";
			
			nameToId["speak-header"] = (System.Int16) SPEAK_HEADER;
			names[SPEAK_HEADER] = "speak-header";
			
			nameToId["speak-numeral"] = (System.Int16) SPEAK_NUMERAL;
			names[SPEAK_NUMERAL] = "speak-numeral";
			
			nameToId["speak-punctuation"] = (System.Int16) SPEAK_PUNCTUATION;
			names[SPEAK_PUNCTUATION] = "speak-punctuation";
			
			nameToId["speak-rate"] = (System.Int16) SPEAK_RATE;
			names[SPEAK_RATE] = "speak-rate";
			
			nameToId["stress"] = (System.Int16) STRESS;
			names[STRESS] = "stress";
			
			nameToId["voice-family"] = (System.Int16) VOICE_FAMILY;
			names[VOICE_FAMILY] = "voice-family";
			
			nameToId["volume"] = (System.Int16) VOLUME;
			names[VOLUME] = "volume";
			
			// The six background ids all receive the same pair of flags, allowsInherit and shared.
			nameToId["background-attachment"] = (System.Int16) BACKGROUND_ATTACHMENT;
			names[BACKGROUND_ATTACHMENT] = "background-attachment";
			allowsInherit[BACKGROUND_ATTACHMENT] = true;
			shared[BACKGROUND_ATTACHMENT] = true;
			
			nameToId["background-color"] = (System.Int16) BACKGROUND_COLOR;
			names[BACKGROUND_COLOR] = "background-color";
			allowsInherit[BACKGROUND_COLOR] = true;
			shared[BACKGROUND_COLOR] = true;
			
			nameToId["background-image"] = (System.Int16) BACKGROUND_IMAGE;
			names[BACKGROUND_IMAGE] = "background-image";
			allowsInherit[BACKGROUND_IMAGE] = true;
			shared[BACKGROUND_IMAGE] = true;
			
			nameToId["background-repeat"] = (System.Int16) BACKGROUND_REPEAT;
			names[BACKGROUND_REPEAT] = "background-repeat";
			allowsInherit[BACKGROUND_REPEAT] = true;
			shared[BACKGROUND_REPEAT] = true;
			
			nameToId["background-position-horizontal"] = (System.Int16) BACKGROUND_POSITION_HORIZONTAL;
			names[BACKGROUND_POSITION_HORIZONTAL] = "background-position-horizontal";
			allowsInherit[BACKGROUND_POSITION_HORIZONTAL] = true;
			shared[BACKGROUND_POSITION_HORIZONTAL] = true;
			
			nameToId["background-position-vertical"] = (System.Int16) BACKGROUND_POSITION_VERTICAL;
			names[BACKGROUND_POSITION_VERTICAL] = "background-position-vertical";
			allowsInherit[BACKGROUND_POSITION_VERTICAL] = true;
			shared[BACKGROUND_POSITION_VERTICAL] = true;
			
			// border-before-color maps to BORDER_TOP_COLOR (44) in both directions, since before
			// always means top here. Unlike border-before-style and border-before-width, it is not
			// marked shared.
			nameToId["border-before-color"] = (System.Int16) BORDER_BEFORE_COLOR;
			names[BORDER_BEFORE_COLOR] = "border-before-color";
			relative[BORDER_BEFORE_COLOR] = true;
			allowsInherit[BORDER_BEFORE_COLOR] = true;
			lrtb[BORDER_BEFORE_COLOR] = BORDER_TOP_COLOR;
			rltb[BORDER_BEFORE_COLOR] = BORDER_TOP_COLOR;
			
			// border-before-style (33) goes to BORDER_TOP_STYLE (45) in both tables and is shared,
			// like the width entry that follows.
			nameToId["border-before-style"] = (System.Int16) BORDER_BEFORE_STYLE;
			names[BORDER_BEFORE_STYLE] = "border-before-style";
			relative[BORDER_BEFORE_STYLE] = true;
			allowsInherit[BORDER_BEFORE_STYLE] = true;
			shared[BORDER_BEFORE_STYLE] = true;
			lrtb[BORDER_BEFORE_STYLE] = BORDER_TOP_STYLE;
			rltb[BORDER_BEFORE_STYLE] = BORDER_TOP_STYLE;
			
			nameToId["border-before-width"] = (System.Int16) BORDER_BEFORE_WIDTH;
			names[BORDER_BEFORE_WIDTH] = "border-before-width";
			relative[BORDER_BEFORE_WIDTH] = true;
			allowsInherit[BORDER_BEFORE_WIDTH] = true;
			shared[BORDER_BEFORE_WIDTH] = true;
			lrtb[BORDER_BEFORE_WIDTH] = BORDER_TOP_WIDTH;
			rltb[BORDER_BEFORE_WIDTH] = BORDER_TOP_WIDTH;
			
			// Every after side maps to the matching bottom id in both tables: color 35 to 47,
			// style 36 to 48, width 37 to 49. As on the before side, the color entry is not shared
			// while style and width are.
			nameToId["border-after-color"] = (System.Int16) BORDER_AFTER_COLOR;
			names[BORDER_AFTER_COLOR] = "border-after-color";
			relative[BORDER_AFTER_COLOR] = true;
			allowsInherit[BORDER_AFTER_COLOR] = true;
			lrtb[BORDER_AFTER_COLOR] = BORDER_BOTTOM_COLOR;
			rltb[BORDER_AFTER_COLOR] = BORDER_BOTTOM_COLOR;
			
			nameToId["border-after-style"] = (System.Int16) BORDER_AFTER_STYLE;
			names[BORDER_AFTER_STYLE] = "border-after-style";
			relative[BORDER_AFTER_STYLE] = true;
			allowsInherit[BORDER_AFTER_STYLE] = true;
			shared[BORDER_AFTER_STYLE] = true;
			lrtb[BORDER_AFTER_STYLE] = BORDER_BOTTOM_STYLE;
			rltb[BORDER_AFTER_STYLE] = BORDER_BOTTOM_STYLE;
			
			nameToId["border-after-width"] = (System.Int16) BORDER_AFTER_WIDTH;
			names[BORDER_AFTER_WIDTH] = "border-after-width";
			relative[BORDER_AFTER_WIDTH] = true;
			allowsInherit[BORDER_AFTER_WIDTH] = true;
			shared[BORDER_AFTER_WIDTH] = true;
			lrtb[BORDER_AFTER_WIDTH] = BORDER_BOTTOM_WIDTH;
			rltb[BORDER_AFTER_WIDTH] = BORDER_BOTTOM_WIDTH;
			
			// border-start-color is shared, unlike the before, after and end colors. Its lrtb
			// target is BORDER_LEFT_COLOR (50) and its rltb target is BORDER_RIGHT_COLOR (53), so
			// the table chosen decides which physical side the value reaches.
			nameToId["border-start-color"] = (System.Int16) BORDER_START_COLOR;
			names[BORDER_START_COLOR] = "border-start-color";
			relative[BORDER_START_COLOR] = true;
			allowsInherit[BORDER_START_COLOR] = true;
			shared[BORDER_START_COLOR] = true;
			lrtb[BORDER_START_COLOR] = BORDER_LEFT_COLOR;
			rltb[BORDER_START_COLOR] = BORDER_RIGHT_COLOR;
			
			// Start style and start width follow the same left/right split: 39 goes to 51 or 54,
			// and 40 goes to 52 or 55, depending on the table.
			nameToId["border-start-style"] = (System.Int16) BORDER_START_STYLE;
			names[BORDER_START_STYLE] = "border-start-style";
			relative[BORDER_START_STYLE] = true;
			allowsInherit[BORDER_START_STYLE] = true;
			shared[BORDER_START_STYLE] = true;
			lrtb[BORDER_START_STYLE] = BORDER_LEFT_STYLE;
			rltb[BORDER_START_STYLE] = BORDER_RIGHT_STYLE;
			
			nameToId["border-start-width"] = (System.Int16) BORDER_START_WIDTH;
			names[BORDER_START_WIDTH] = "border-start-width";
			relative[BORDER_START_WIDTH] = true;
			allowsInherit[BORDER_START_WIDTH] = true;
			shared[BORDER_START_WIDTH] = true;
			lrtb[BORDER_START_WIDTH] = BORDER_LEFT_WIDTH;
			rltb[BORDER_START_WIDTH] = BORDER_RIGHT_WIDTH;
			
			// The end side mirrors start, going right in lrtb and left in rltb. border-end-color
			// (41) goes to 53 or 50 and, like the before and after colors, is not shared.
			nameToId["border-end-color"] = (System.Int16) BORDER_END_COLOR;
			names[BORDER_END_COLOR] = "border-end-color";
			relative[BORDER_END_COLOR] = true;
			allowsInherit[BORDER_END_COLOR] = true;
			lrtb[BORDER_END_COLOR] = BORDER_RIGHT_COLOR;
			rltb[BORDER_END_COLOR] = BORDER_LEFT_COLOR;
			
			nameToId["border-end-style"] = (System.Int16) BORDER_END_STYLE;
			names[BORDER_END_STYLE] = "border-end-style";
			relative[BORDER_END_STYLE] = true;
			allowsInherit[BORDER_END_STYLE] = true;
			shared[BORDER_END_STYLE] = true;
			lrtb[BORDER_END_STYLE] = BORDER_RIGHT_STYLE;
			rltb[BORDER_END_STYLE] = BORDER_LEFT_STYLE;
			
			nameToId["border-end-width"] = (System.Int16) BORDER_END_WIDTH;
			names[BORDER_END_WIDTH] = "border-end-width";
			relative[BORDER_END_WIDTH] = true;
			allowsInherit[BORDER_END_WIDTH] = true;
			shared[BORDER_END_WIDTH] = true;
			lrtb[BORDER_END_WIDTH] = BORDER_RIGHT_WIDTH;
			rltb[BORDER_END_WIDTH] = BORDER_LEFT_WIDTH;
			
			// The absolute border ids carry no relative flag and no targets. None of the four
			// absolute color ids (44, 47, 50, 53) is shared, while each absolute style and width
			// id is.
			nameToId["border-top-color"] = (System.Int16) BORDER_TOP_COLOR;
			names[BORDER_TOP_COLOR] = "border-top-color";
			allowsInherit[BORDER_TOP_COLOR] = true;
			
			nameToId["border-top-style"] = (System.Int16) BORDER_TOP_STYLE;
			names[BORDER_TOP_STYLE] = "border-top-style";
			allowsInherit[BORDER_TOP_STYLE] = true;
			shared[BORDER_TOP_STYLE] = true;
			
			nameToId["border-top-width"] = (System.Int16) BORDER_TOP_WIDTH;
			names[BORDER_TOP_WIDTH] = "border-top-width";
			allowsInherit[BORDER_TOP_WIDTH] = true;
			shared[BORDER_TOP_WIDTH] = true;
			
			nameToId["border-bottom-color"] = (System.Int16) BORDER_BOTTOM_COLOR;
			names[BORDER_BOTTOM_COLOR] = "border-bottom-color";
			allowsInherit[BORDER_BOTTOM_COLOR] = true;
			
			nameToId["border-bottom-style"] = (System.Int16) BORDER_BOTTOM_STYLE;
			names[BORDER_BOTTOM_STYLE] = "border-bottom-style";
			allowsInherit[BORDER_BOTTOM_STYLE] = true;
			shared[BORDER_BOTTOM_STYLE] = true;
			
			nameToId["border-bottom-width"] = (System.Int16) BORDER_BOTTOM_WIDTH;
			names[BORDER_BOTTOM_WIDTH] = "border-bottom-width";
			allowsInherit[BORDER_BOTTOM_WIDTH] = true;
			shared[BORDER_BOTTOM_WIDTH] = true;
			
			nameToId["border-left-color"] = (System.Int16) BORDER_LEFT_COLOR;
			names[BORDER_LEFT_COLOR] = "border-left-color";
			allowsInherit[BORDER_LEFT_COLOR] = true;
			
			nameToId["border-left-style"] = (System.Int16) BORDER_LEFT_STYLE;
			names[BORDER_LEFT_STYLE] = "border-left-style";
			allowsInherit[BORDER_LEFT_STYLE] = true;
			shared[BORDER_LEFT_STYLE] = true;
			
			nameToId["border-left-width"] = (System.Int16) BORDER_LEFT_WIDTH;
			names[BORDER_LEFT_WIDTH] = "border-left-width";
			allowsInherit[BORDER_LEFT_WIDTH] = true;
			shared[BORDER_LEFT_WIDTH] = true;
			
			nameToId["border-right-color"] = (System.Int16) BORDER_RIGHT_COLOR;
			names[BORDER_RIGHT_COLOR] = "border-right-color";
			allowsInherit[BORDER_RIGHT_COLOR] = true;
			
			nameToId["border-right-style"] = (System.Int16) BORDER_RIGHT_STYLE;
			names[BORDER_RIGHT_STYLE] = "border-right-style";
			allowsInherit[BORDER_RIGHT_STYLE] = true;
			shared[BORDER_RIGHT_STYLE] = true;
			
			nameToId["border-right-width"] = (System.Int16) BORDER_RIGHT_WIDTH;
			names[BORDER_RIGHT_WIDTH] = "border-right-width";
			allowsInherit[BORDER_RIGHT_WIDTH] = true;
			shared[BORDER_RIGHT_WIDTH] = true;
			
			// padding-before is relative, allowsInherit and shared, and it maps to PADDING_TOP
			// (60) in both tables. padding-after (57) likewise maps to PADDING_BOTTOM (61) in
			// both.
			nameToId["padding-before"] = (System.Int16) PADDING_BEFORE;
			names[PADDING_BEFORE] = "padding-before";
			relative[PADDING_BEFORE] = true;
			allowsInherit[PADDING_BEFORE] = true;
			shared[PADDING_BEFORE] = true;
			lrtb[PADDING_BEFORE] = PADDING_TOP;
			rltb[PADDING_BEFORE] = PADDING_TOP;
			
			nameToId["padding-after"] = (System.Int16) PADDING_AFTER;
			names[PADDING_AFTER] = "padding-after";
			relative[PADDING_AFTER] = true;
			allowsInherit[PADDING_AFTER] = true;
			shared[PADDING_AFTER] = true;
			lrtb[PADDING_AFTER] = PADDING_BOTTOM;
			rltb[PADDING_AFTER] = PADDING_BOTTOM;
			
			// padding-start maps to PADDING_LEFT (62) for left-to-right and PADDING_RIGHT (63) for
			// right-to-left. padding-end, next, reverses that pair.
			nameToId["padding-start"] = (System.Int16) PADDING_START;
			names[PADDING_START] = "padding-start";
			relative[PADDING_START] = true;
			allowsInherit[PADDING_START] = true;
			shared[PADDING_START] = true;
			lrtb[PADDING_START] = PADDING_LEFT;
			rltb[PADDING_START] = PADDING_RIGHT;
			
			nameToId["padding-end"] = (System.Int16) PADDING_END;
			names[PADDING_END] = "padding-end";
			relative[PADDING_END] = true;
			allowsInherit[PADDING_END] = true;
			shared[PADDING_END] = true;
			lrtb[PADDING_END] = PADDING_RIGHT;
			rltb[PADDING_END] = PADDING_LEFT;
			
			// The four absolute paddings, 60 to 63, get allowsInherit and shared and no targets.
			nameToId["padding-top"] = (System.Int16) PADDING_TOP;
			names[PADDING_TOP] = "padding-top";
			allowsInherit[PADDING_TOP] = true;
			shared[PADDING_TOP] = true;
			
			nameToId["padding-bottom"] = (System.Int16) PADDING_BOTTOM;
			names[PADDING_BOTTOM] = "padding-bottom";
			allowsInherit[PADDING_BOTTOM] = true;
			shared[PADDING_BOTTOM] = true;
			
			nameToId["padding-left"] = (System.Int16) PADDING_LEFT;
			names[PADDING_LEFT] = "padding-left";
			allowsInherit[PADDING_LEFT] = true;
			shared[PADDING_LEFT] = true;
			
			nameToId["padding-right"] = (System.Int16) PADDING_RIGHT;
			names[PADDING_RIGHT] = "padding-right";
			allowsInherit[PADDING_RIGHT] = true;
			shared[PADDING_RIGHT] = true;
			
			// One of only two ids, with text-align, that carry inherited, allowsInherit, shared
			// and cached together.
			nameToId["font-family"] = (System.Int16) FONT_FAMILY;
			names[FONT_FAMILY] = "font-family";
			inherited[FONT_FAMILY] = true;
			allowsInherit[FONT_FAMILY] = true;
			shared[FONT_FAMILY] = true;
			cached[FONT_FAMILY] = true;
			
			// font-selection-strategy is inherited, allowsInherit and shared, but not cached like
			// font-family.
			nameToId["font-selection-strategy"] = (System.Int16) FONT_SELECTION_STRATEGY;
			names[FONT_SELECTION_STRATEGY] = "font-selection-strategy";
			inherited[FONT_SELECTION_STRATEGY] = true;
			allowsInherit[FONT_SELECTION_STRATEGY] = true;
			shared[FONT_SELECTION_STRATEGY] = true;
			
			// font-size is inherited, allowsInherit and cached but not shared. This is the reverse
			// of font-selection-strategy's shared-but-not-cached combination.
			nameToId["font-size"] = (System.Int16) FONT_SIZE;
			names[FONT_SIZE] = "font-size";
			inherited[FONT_SIZE] = true;
			allowsInherit[FONT_SIZE] = true;
			cached[FONT_SIZE] = true;
			
			// font-stretch and font-size-adjust get shared only, with neither inheritance flag.
			nameToId["font-stretch"] = (System.Int16) FONT_STRETCH;
			names[FONT_STRETCH] = "font-stretch";
			shared[FONT_STRETCH] = true;
			
			nameToId["font-size-adjust"] = (System.Int16) FONT_SIZE_ADJUST;
			names[FONT_SIZE_ADJUST] = "font-size-adjust";
			shared[FONT_SIZE_ADJUST] = true;
			
			// font-style, font-variant and font-weight share one pattern: inherited, allowsInherit
			// and shared.
			nameToId["font-style"] = (System.Int16) FONT_STYLE;
			names[FONT_STYLE] = "font-style";
			inherited[FONT_STYLE] = true;
			allowsInherit[FONT_STYLE] = true;
			shared[FONT_STYLE] = true;
			
			nameToId["font-variant"] = (System.Int16) FONT_VARIANT;
			names[FONT_VARIANT] = "font-variant";
			inherited[FONT_VARIANT] = true;
			allowsInherit[FONT_VARIANT] = true;
			shared[FONT_VARIANT] = true;
			
			nameToId["font-weight"] = (System.Int16) FONT_WEIGHT;
			names[FONT_WEIGHT] = "font-weight";
			inherited[FONT_WEIGHT] = true;
			allowsInherit[FONT_WEIGHT] = true;
			shared[FONT_WEIGHT] = true;
			
			// country, language and script get shared and nothing else.
			nameToId["country"] = (System.Int16) COUNTRY;
			names[COUNTRY] = "country";
			shared[COUNTRY] = true;
			
			nameToId["language"] = (System.Int16) LANGUAGE;
			names[LANGUAGE] = "language";
			shared[LANGUAGE] = true;
			
			nameToId["script"] = (System.Int16) SCRIPT;
			names[SCRIPT] = "script";
			shared[SCRIPT] = true;
			
			// hyphenate itself gets no flag. The four hyphenation settings after it are inherited
			// and allowsInherit but not shared.
			nameToId["hyphenate"] = (System.Int16) HYPHENATE;
			names[HYPHENATE] = "hyphenate";
			
			nameToId["hyphenation-character"] = (System.Int16) HYPHENATION_CHARACTER;
			names[HYPHENATION_CHARACTER] = "hyphenation-character";
			inherited[HYPHENATION_CHARACTER] = true;
			allowsInherit[HYPHENATION_CHARACTER] = true;
			
			nameToId["hyphenation-push-character-count"] = (System.Int16) HYPHENATION_PUSH_CHARACTER_COUNT;
			names[HYPHENATION_PUSH_CHARACTER_COUNT] = "hyphenation-push-character-count";
			inherited[HYPHENATION_PUSH_CHARACTER_COUNT] = true;
			allowsInherit[HYPHENATION_PUSH_CHARACTER_COUNT] = true;
			
			nameToId["hyphenation-remain-character-count"] = (System.Int16) HYPHENATION_REMAIN_CHARACTER_COUNT;
			names[HYPHENATION_REMAIN_CHARACTER_COUNT] = "hyphenation-remain-character-count";
			inherited[HYPHENATION_REMAIN_CHARACTER_COUNT] = true;
			allowsInherit[HYPHENATION_REMAIN_CHARACTER_COUNT] = true;
			
			nameToId["hyphenation-ladder-count"] = (System.Int16) HYPHENATION_LADDER_COUNT;
			names[HYPHENATION_LADDER_COUNT] = "hyphenation-ladder-count";
			inherited[HYPHENATION_LADDER_COUNT] = true;
			allowsInherit[HYPHENATION_LADDER_COUNT] = true;
			
			// The four absolute margins get allowsInherit and shared.
			nameToId["margin-top"] = (System.Int16) MARGIN_TOP;
			names[MARGIN_TOP] = "margin-top";
			allowsInherit[MARGIN_TOP] = true;
			shared[MARGIN_TOP] = true;
			
			nameToId["margin-bottom"] = (System.Int16) MARGIN_BOTTOM;
			names[MARGIN_BOTTOM] = "margin-bottom";
			allowsInherit[MARGIN_BOTTOM] = true;
			shared[MARGIN_BOTTOM] = true;
			
			nameToId["margin-left"] = (System.Int16) MARGIN_LEFT;
			names[MARGIN_LEFT] = "margin-left";
			allowsInherit[MARGIN_LEFT] = true;
			shared[MARGIN_LEFT] = true;
			
			nameToId["margin-right"] = (System.Int16) MARGIN_RIGHT;
			names[MARGIN_RIGHT] = "margin-right";
			allowsInherit[MARGIN_RIGHT] = true;
			shared[MARGIN_RIGHT] = true;
			
			// space-before and space-after get allowsInherit only, as do space-end and space-start
			// further down.
			nameToId["space-before"] = (System.Int16) SPACE_BEFORE;
			names[SPACE_BEFORE] = "space-before";
			allowsInherit[SPACE_BEFORE] = true;
			
			nameToId["space-after"] = (System.Int16) SPACE_AFTER;
			names[SPACE_AFTER] = "space-after";
			allowsInherit[SPACE_AFTER] = true;
			
			// start-indent and end-indent are inherited, allowsInherit and shared, unlike the
			// space ids around them. They are not relative, so they have no lrtb or rltb entry.
			nameToId["start-indent"] = (System.Int16) START_INDENT;
			names[START_INDENT] = "start-indent";
			inherited[START_INDENT] = true;
			allowsInherit[START_INDENT] = true;
			shared[START_INDENT] = true;
			
			nameToId["end-indent"] = (System.Int16) END_INDENT;
			names[END_INDENT] = "end-indent";
			inherited[END_INDENT] = true;
			allowsInherit[END_INDENT] = true;
			shared[END_INDENT] = true;
			
			nameToId["space-end"] = (System.Int16) SPACE_END;
			names[SPACE_END] = "space-end";
			allowsInherit[SPACE_END] = true;
			
			nameToId["space-start"] = (System.Int16) SPACE_START;
			names[SPACE_START] = "space-start";
			allowsInherit[SPACE_START] = true;
			
			// relative-position gets allowsInherit and shared.
			nameToId["relative-position"] = (System.Int16) RELATIVE_POSITION;
			names[RELATIVE_POSITION] = "relative-position";
			allowsInherit[RELATIVE_POSITION] = true;
			shared[RELATIVE_POSITION] = true;
			
			// alignment-adjust, alignment-baseline and dominant-baseline get shared only.
			// relative-align, at 796, gets no flag at all.
			nameToId["alignment-adjust"] = (System.Int16) ALIGNMENT_ADJUST;
			names[ALIGNMENT_ADJUST] = "alignment-adjust";
			shared[ALIGNMENT_ADJUST] = true;
			
			nameToId["alignment-baseline"] = (System.Int16) ALIGNMENT_BASELINE;
			names[ALIGNMENT_BASELINE] = "alignment-baseline";
			shared[ALIGNMENT_BASELINE] = true;
			
			// baseline-shift gets inherited and shared, with allowsInherit left false.
			nameToId["baseline-shift"] = (System.Int16) BASELINE_SHIFT;
			names[BASELINE_SHIFT] = "baseline-shift";
			inherited[BASELINE_SHIFT] = true;
			shared[BASELINE_SHIFT] = true;
			
			// display-align carries inherited, allowsInherit and shared.
			nameToId["display-align"] = (System.Int16) DISPLAY_ALIGN;
			names[DISPLAY_ALIGN] = "display-align";
			inherited[DISPLAY_ALIGN] = true;
			allowsInherit[DISPLAY_ALIGN] = true;
			shared[DISPLAY_ALIGN] = true;
			
			nameToId["dominant-baseline"] = (System.Int16) DOMINANT_BASELINE;
			names[DOMINANT_BASELINE] = "dominant-baseline";
			shared[DOMINANT_BASELINE] = true;
			
			nameToId["relative-align"] = (System.Int16) RELATIVE_ALIGN;
			names[RELATIVE_ALIGN] = "relative-align";
			
			// block-progression-dimension is relative and maps to HEIGHT (100) in both tables. It
			// is neither shared nor allowsInherit, whereas inline-progression-dimension is shared.
			nameToId["block-progression-dimension"] = (System.Int16) BLOCK_PROGRESSION_DIMENSION;
			names[BLOCK_PROGRESSION_DIMENSION] = "block-progression-dimension";
			relative[BLOCK_PROGRESSION_DIMENSION] = true;
			lrtb[BLOCK_PROGRESSION_DIMENSION] = HEIGHT;
			rltb[BLOCK_PROGRESSION_DIMENSION] = HEIGHT;
			
			// content-height and content-width get shared only.
			nameToId["content-height"] = (System.Int16) CONTENT_HEIGHT;
			names[CONTENT_HEIGHT] = "content-height";
			shared[CONTENT_HEIGHT] = true;
			
			nameToId["content-width"] = (System.Int16) CONTENT_WIDTH;
			names[CONTENT_WIDTH] = "content-width";
			shared[CONTENT_WIDTH] = true;
			
			// height (100) is the lrtb and rltb target of block-progression-dimension. It gets
			// allowsInherit and shared.
			nameToId["height"] = (System.Int16) HEIGHT;
			names[HEIGHT] = "height";
			allowsInherit[HEIGHT] = true;
			shared[HEIGHT] = true;
			
			// inline-progression-dimension is relative and shared, and it maps to WIDTH (108) in
			// both tables.
			nameToId["inline-progression-dimension"] = (System.Int16) INLINE_PROGRESSION_DIMENSION;
			names[INLINE_PROGRESSION_DIMENSION] = "inline-progression-dimension";
			relative[INLINE_PROGRESSION_DIMENSION] = true;
			shared[INLINE_PROGRESSION_DIMENSION] = true;
			lrtb[INLINE_PROGRESSION_DIMENSION] = WIDTH;
			rltb[INLINE_PROGRESSION_DIMENSION] = WIDTH;
			
			// max-height, max-width, min-height, min-width, scaling, scaling-method and width all
			// get allowsInherit and shared.
			nameToId["max-height"] = (System.Int16) MAX_HEIGHT;
			names[MAX_HEIGHT] = "max-height";
			allowsInherit[MAX_HEIGHT] = true;
			shared[MAX_HEIGHT] = true;
			
			nameToId["max-width"] = (System.Int16) MAX_WIDTH;
			names[MAX_WIDTH] = "max-width";
			allowsInherit[MAX_WIDTH] = true;
			shared[MAX_WIDTH] = true;
			
			nameToId["min-height"] = (System.Int16) MIN_HEIGHT;
			names[MIN_HEIGHT] = "min-height";
			allowsInherit[MIN_HEIGHT] = true;
			shared[MIN_HEIGHT] = true;
			
			nameToId["min-width"] = (System.Int16) MIN_WIDTH;
			names[MIN_WIDTH] = "min-width";
			allowsInherit[MIN_WIDTH] = true;
			shared[MIN_WIDTH] = true;
			
			nameToId["scaling"] = (System.Int16) SCALING;
			names[SCALING] = "scaling";
			allowsInherit[SCALING] = true;
			shared[SCALING] = true;
			
			nameToId["scaling-method"] = (System.Int16) SCALING_METHOD;
			names[SCALING_METHOD] = "scaling-method";
			allowsInherit[SCALING_METHOD] = true;
			shared[SCALING_METHOD] = true;
			
			nameToId["width"] = (System.Int16) WIDTH;
			names[WIDTH] = "width";
			allowsInherit[WIDTH] = true;
			shared[WIDTH] = true;
			
			// hyphenation-keep and last-line-end-indent get inherited, allowsInherit and shared.
			nameToId["hyphenation-keep"] = (System.Int16) HYPHENATION_KEEP;
			names[HYPHENATION_KEEP] = "hyphenation-keep";
			inherited[HYPHENATION_KEEP] = true;
			allowsInherit[HYPHENATION_KEEP] = true;
			shared[HYPHENATION_KEEP] = true;
			
			nameToId["last-line-end-indent"] = (System.Int16) LAST_LINE_END_INDENT;
			names[LAST_LINE_END_INDENT] = "last-line-end-indent";
			inherited[LAST_LINE_END_INDENT] = true;
			allowsInherit[LAST_LINE_END_INDENT] = true;
			shared[LAST_LINE_END_INDENT] = true;
			
			// line-height and line-height-shift-adjustment are inherited and allowsInherit but not
			// shared.
			nameToId["line-height"] = (System.Int16) LINE_HEIGHT;
			names[LINE_HEIGHT] = "line-height";
			inherited[LINE_HEIGHT] = true;
			allowsInherit[LINE_HEIGHT] = true;
			
			nameToId["line-height-shift-adjustment"] = (System.Int16) LINE_HEIGHT_SHIFT_ADJUSTMENT;
			names[LINE_HEIGHT_SHIFT_ADJUSTMENT] = "line-height-shift-adjustment";
			inherited[LINE_HEIGHT_SHIFT_ADJUSTMENT] = true;
			allowsInherit[LINE_HEIGHT_SHIFT_ADJUSTMENT] = true;
			
			// line-stacking-strategy, linefeed-treatment and white-space-treatment get inherited,
			// allowsInherit and shared.
			nameToId["line-stacking-strategy"] = (System.Int16) LINE_STACKING_STRATEGY;
			names[LINE_STACKING_STRATEGY] = "line-stacking-strategy";
			inherited[LINE_STACKING_STRATEGY] = true;
			allowsInherit[LINE_STACKING_STRATEGY] = true;
			shared[LINE_STACKING_STRATEGY] = true;
			
			nameToId["linefeed-treatment"] = (System.Int16) LINEFEED_TREATMENT;
			names[LINEFEED_TREATMENT] = "linefeed-treatment";
			inherited[LINEFEED_TREATMENT] = true;
			allowsInherit[LINEFEED_TREATMENT] = true;
			shared[LINEFEED_TREATMENT] = true;
			
			nameToId["white-space-treatment"] = (System.Int16) WHITE_SPACE_TREATMENT;
			names[WHITE_SPACE_TREATMENT] = "white-space-treatment";
			inherited[WHITE_SPACE_TREATMENT] = true;
			allowsInherit[WHITE_SPACE_TREATMENT] = true;
			shared[WHITE_SPACE_TREATMENT] = true;
			
			// text-align adds cached to the inherited, allowsInherit and shared set used by its
			// neighbours, matching font-family.
			nameToId["text-align"] = (System.Int16) TEXT_ALIGN;
			names[TEXT_ALIGN] = "text-align";
			inherited[TEXT_ALIGN] = true;
			allowsInherit[TEXT_ALIGN] = true;
			shared[TEXT_ALIGN] = true;
			cached[TEXT_ALIGN] = true;
			
			// text-align-last, text-indent, white-space-collapse and wrap-option get inherited,
			// allowsInherit and shared, without cached.
			nameToId["text-align-last"] = (System.Int16) TEXT_ALIGN_LAST;
			names[TEXT_ALIGN_LAST] = "text-align-last";
			inherited[TEXT_ALIGN_LAST] = true;
			allowsInherit[TEXT_ALIGN_LAST] = true;
			shared[TEXT_ALIGN_LAST] = true;
			
			nameToId["text-indent"] = (System.Int16) TEXT_INDENT;
			names[TEXT_INDENT] = "text-indent";
			inherited[TEXT_INDENT] = true;
			allowsInherit[TEXT_INDENT] = true;
			shared[TEXT_INDENT] = true;
			
			nameToId["white-space-collapse"] = (System.Int16) WHITE_SPACE_COLLAPSE;
			names[WHITE_SPACE_COLLAPSE] = "white-space-collapse";
			inherited[WHITE_SPACE_COLLAPSE] = true;
			allowsInherit[WHITE_SPACE_COLLAPSE] = true;
			shared[WHITE_SPACE_COLLAPSE] = true;
			
			nameToId["wrap-option"] = (System.Int16) WRAP_OPTION;
			names[WRAP_OPTION] = "wrap-option";
			inherited[WRAP_OPTION] = true;
			allowsInherit[WRAP_OPTION] = true;
			shared[WRAP_OPTION] = true;
			
			// character gets no flags.
			nameToId["character"] = (System.Int16) CHARACTER;
			names[CHARACTER] = "character";
			
			// letter-spacing gets inherited, allowsInherit and shared.
			nameToId["letter-spacing"] = (System.Int16) LETTER_SPACING;
			names[LETTER_SPACING] = "letter-spacing";
			inherited[LETTER_SPACING] = true;
			allowsInherit[LETTER_SPACING] = true;
			shared[LETTER_SPACING] = true;
			
			// suppress-at-line-break gets allowsInherit and shared but not inherited.
			nameToId["suppress-at-line-break"] = (System.Int16) SUPPRESS_AT_LINE_BREAK;
			names[SUPPRESS_AT_LINE_BREAK] = "suppress-at-line-break";
			allowsInherit[SUPPRESS_AT_LINE_BREAK] = true;
			shared[SUPPRESS_AT_LINE_BREAK] = true;
			
			// Each of the three decoration parts gets inherited, allowsInherit and shared.
			nameToId["text-decoration-underline"] = (System.Int16) TEXT_DECORATION_UNDERLINE;
			names[TEXT_DECORATION_UNDERLINE] = "text-decoration-underline";
			inherited[TEXT_DECORATION_UNDERLINE] = true;
			allowsInherit[TEXT_DECORATION_UNDERLINE] = true;
			shared[TEXT_DECORATION_UNDERLINE] = true;
			
			nameToId["text-decoration-overline"] = (System.Int16) TEXT_DECORATION_OVERLINE;
			names[TEXT_DECORATION_OVERLINE] = "text-decoration-overline";
			inherited[TEXT_DECORATION_OVERLINE] = true;
			allowsInherit[TEXT_DECORATION_OVERLINE] = true;
			shared[TEXT_DECORATION_OVERLINE] = true;
			
			nameToId["text-decoration-line-through"] = (System.Int16) TEXT_DECORATION_LINE_THROUGH;
			names[TEXT_DECORATION_LINE_THROUGH] = "text-decoration-line-through";
			inherited[TEXT_DECORATION_LINE_THROUGH] = true;
			allowsInherit[TEXT_DECORATION_LINE_THROUGH] = true;
			shared[TEXT_DECORATION_LINE_THROUGH] = true;
			
			// text-shadow gets shared only.
			nameToId["text-shadow"] = (System.Int16) TEXT_SHADOW;
			names[TEXT_SHADOW] = "text-shadow";
			shared[TEXT_SHADOW] = true;
			
			// text-transform gets inherited and shared, with allowsInherit left false.
			nameToId["text-transform"] = (System.Int16) TEXT_TRANSFORM;
			names[TEXT_TRANSFORM] = "text-transform";
			inherited[TEXT_TRANSFORM] = true;
			shared[TEXT_TRANSFORM] = true;
			
			// treat-as-word-space gets no flags. word-spacing, after it, gets inherited,
			// allowsInherit and shared.
			nameToId["treat-as-word-space"] = (System.Int16) TREAT_AS_WORD_SPACE;
			names[TREAT_AS_WORD_SPACE] = "treat-as-word-space";

			
			nameToId["word-spacing"] = (System.Int16) WORD_SPACING;
			names[WORD_SPACING] = "word-spacing";
			inherited[WORD_SPACING] = true;
			allowsInherit[WORD_SPACING] = true;
			shared[WORD_SPACING] = true;
			
			// color is inherited and allowsInherit but not shared.
			nameToId["color"] = (System.Int16) COLOR;
			names[COLOR] = "color";
			inherited[COLOR] = true;
			allowsInherit[COLOR] = true;
			
			// color-profile-name gets allowsInherit only.
			nameToId["color-profile-name"] = (System.Int16) COLOR_PROFILE_NAME;
			names[COLOR_PROFILE_NAME] = "color-profile-name";
			allowsInherit[COLOR_PROFILE_NAME] = true;
			
			// rendering-intent, clear, float and intrusion-displace get no flags.
			nameToId["rendering-intent"] = (System.Int16) RENDERING_INTENT;
			names[RENDERING_INTENT] = "rendering-intent";
			
			nameToId["clear"] = (System.Int16) CLEAR;
			names[CLEAR] = "clear";
			
			nameToId["float"] = (System.Int16) FLOAT;
			names[FLOAT] = "float";
			
			nameToId["intrusion-displace"] = (System.Int16) INTRUSION_DISPLACE;
			names[INTRUSION_DISPLACE] = "intrusion-displace";
			
			// break-after, break-before and the three keep properties each get allowsInherit and
			// shared.
			nameToId["break-after"] = (System.Int16) BREAK_AFTER;
			names[BREAK_AFTER] = "break-after";
			allowsInherit[BREAK_AFTER] = true;
			shared[BREAK_AFTER] = true;
			
			nameToId["break-before"] = (System.Int16) BREAK_BEFORE;
			names[BREAK_BEFORE] = "break-before";
			allowsInherit[BREAK_BEFORE] = true;
			shared[BREAK_BEFORE] = true;
			
			nameToId["keep-together"] = (System.Int16) KEEP_TOGETHER;
			names[KEEP_TOGETHER] = "keep-together";
			allowsInherit[KEEP_TOGETHER] = true;
			shared[KEEP_TOGETHER] = true;
			
			nameToId["keep-with-next"] = (System.Int16) KEEP_WITH_NEXT;
			names[KEEP_WITH_NEXT] = "keep-with-next";
			allowsInherit[KEEP_WITH_NEXT] = true;
			shared[KEEP_WITH_NEXT] = true;
			
			nameToId["keep-with-previous"] = (System.Int16) KEEP_WITH_PREVIOUS;
			names[KEEP_WITH_PREVIOUS] = "keep-with-previous";
			allowsInherit[KEEP_WITH_PREVIOUS] = true;
			shared[KEEP_WITH_PREVIOUS] = true;
			
			// orphans and widows add inherited to allowsInherit and shared.
			nameToId["orphans"] = (System.Int16) ORPHANS;
			names[ORPHANS] = "orphans";
			inherited[ORPHANS] = true;
			allowsInherit[ORPHANS] = true;
			shared[ORPHANS] = true;
			
			nameToId["widows"] = (System.Int16) WIDOWS;
			names[WIDOWS] = "widows";
			inherited[WIDOWS] = true;
			allowsInherit[WIDOWS] = true;
			shared[WIDOWS] = true;
			
			// clip and overflow get no flags.
			nameToId["clip"] = (System.Int16) CLIP;
			names[CLIP] = "clip";
			
			nameToId["overflow"] = (System.Int16) OVERFLOW;
			names[OVERFLOW] = "overflow";
			
			// reference-orientation gets allowsInherit without shared.
			nameToId["reference-orientation"] = (System.Int16) REFERENCE_ORIENTATION;
			names[REFERENCE_ORIENTATION] = "reference-orientation";
			allowsInherit[REFERENCE_ORIENTATION] = true;
			
			// span, leader-alignment and leader-pattern get allowsInherit and shared.
			// leader-pattern-width and leader-length get allowsInherit only.
			nameToId["span"] = (System.Int16) SPAN;
			names[SPAN] = "span";
			allowsInherit[SPAN] = true;
			shared[SPAN] = true;
			
			nameToId["leader-alignment"] = (System.Int16) LEADER_ALIGNMENT;
			names[LEADER_ALIGNMENT] = "leader-alignment";
			allowsInherit[LEADER_ALIGNMENT] = true;
			shared[LEADER_ALIGNMENT] = true;
			
			nameToId["leader-pattern"] = (System.Int16) LEADER_PATTERN;
			names[LEADER_PATTERN] = "leader-pattern";
			allowsInherit[LEADER_PATTERN] = true;
			shared[LEADER_PATTERN] = true;
			
			nameToId["leader-pattern-width"] = (System.Int16) LEADER_PATTERN_WIDTH;
			names[LEADER_PATTERN_WIDTH] = "leader-pattern-width";
			allowsInherit[LEADER_PATTERN_WIDTH] = true;
			
			nameToId["leader-length"] = (System.Int16) LEADER_LENGTH;
			names[LEADER_LENGTH] = "leader-length";
			allowsInherit[LEADER_LENGTH] = true;
			
			// rule-style gets allowsInherit and shared. rule-thickness gets inherited and shared
			// with no allowsInherit.
			nameToId["rule-style"] = (System.Int16) RULE_STYLE;
			names[RULE_STYLE] = "rule-style";
			allowsInherit[RULE_STYLE] = true;
			shared[RULE_STYLE] = true;
			
			nameToId["rule-thickness"] = (System.Int16) RULE_THICKNESS;
			names[RULE_THICKNESS] = "rule-thickness";
			inherited[RULE_THICKNESS] = true;
			shared[RULE_THICKNESS] = true;
			
			// The flow-control ids active-state through destination-placement-offset get no flags.
			nameToId["active-state"] = (System.Int16) ACTIVE_STATE;
			names[ACTIVE_STATE] = "active-state";
			
			nameToId["auto-restore"] = (System.Int16) AUTO_RESTORE;
			names[AUTO_RESTORE] = "auto-restore";
			
			nameToId["case-name"] = (System.Int16) CASE_NAME;
			names[CASE_NAME] = "case-name";
			
			nameToId["case-title"] = (System.Int16) CASE_TITLE;
			names[CASE_TITLE] = "case-title";
			
			nameToId["destination-placement-offset"] = (System.Int16) DESTINATION_PLACEMENT_OFFSET;
			names[DESTINATION_PLACEMENT_OFFSET] = "destination-placement-offset";
			
			// external-destination gets appendEvenIfNotInherited and no other flag.
			// internal-destination, below, gets the same single flag.
			nameToId["external-destination"] = (System.Int16) EXTERNAL_DESTINATION;
			names[EXTERNAL_DESTINATION] = "external-destination";
			appendEvenIfNotInherited[EXTERNAL_DESTINATION] = true;
			
			// indicate-destination, show-destination, starting-state, switch-to and the three
			// target ids get no flags.
			nameToId["indicate-destination"] = (System.Int16) INDICATE_DESTINATION;
			names[INDICATE_DESTINATION] = "indicate-destination";
			
			nameToId["internal-destination"] = (System.Int16) INTERNAL_DESTINATION;
			names[INTERNAL_DESTINATION] = "internal-destination";
			appendEvenIfNotInherited[INTERNAL_DESTINATION] = true;
			
			nameToId["show-destination"] = (System.Int16) SHOW_DESTINATION;
			names[SHOW_DESTINATION] = "show-destination";
			
			nameToId["starting-state"] = (System.Int16) STARTING_STATE;
			names[STARTING_STATE] = "starting-state";

			
			nameToId["switch-to"] = (System.Int16) SWITCH_TO;
			names[SWITCH_TO] = "switch-to";
			
			nameToId["target-presentation-context"] = (System.Int16) TARGET_PRESENTATION_CONTEXT;
			names[TARGET_PRESENTATION_CONTEXT] = "target-presentation-context";
			
			nameToId["target-processing-context"] = (System.Int16) TARGET_PROCESSING_CONTEXT;
			names[TARGET_PROCESSING_CONTEXT] = "target-processing-context";
			
			nameToId["target-stylesheet"] = (System.Int16) TARGET_STYLESHEET;
			names[TARGET_STYLESHEET] = "target-stylesheet";
			
			// marker-class-name and the four retrieve ids get shared only.
			nameToId["marker-class-name"] = (System.Int16) MARKER_CLASS_NAME;
			names[MARKER_CLASS_NAME] = "marker-class-name";
			shared[MARKER_CLASS_NAME] = true;
			
			nameToId["retrieve-class-name"] = (System.Int16) RETRIEVE_CLASS_NAME;
			names[RETRIEVE_CLASS_NAME] = "retrieve-class-name";
			shared[RETRIEVE_CLASS_NAME] = true;
			
			nameToId["retrieve-position"] = (System.Int16) RETRIEVE_POSITION;
			names[RETRIEVE_POSITION] = "retrieve-position";
			shared[RETRIEVE_POSITION] = true;
			
			nameToId["retrieve-boundary"] = (System.Int16) RETRIEVE_BOUNDARY;
			names[RETRIEVE_BOUNDARY] = "retrieve-boundary";
			shared[RETRIEVE_BOUNDARY] = true;
			
			nameToId["retrieve-position-within-table"] = (System.Int16) RETRIEVE_POSITION_WITHIN_TABLE;
			names[RETRIEVE_POSITION_WITHIN_TABLE] = "retrieve-position-within-table";
			shared[RETRIEVE_POSITION_WITHIN_TABLE] = true;
			
			nameToId["retrieve-boundary-within-table"] = (System.Int16) RETRIEVE_BOUNDARY_WITHIN_TABLE;
			names[RETRIEVE_BOUNDARY_WITHIN_TABLE] = "retrieve-boundary-within-table";
			shared[RETRIEVE_BOUNDARY_WITHIN_TABLE] = true;
			
			// format, grouping-separator, grouping-size and letter-value get shared only.
			nameToId["format"] = (System.Int16) FORMAT;
			names[FORMAT] = "format";
			shared[FORMAT] = true;

			
			nameToId["grouping-separator"] = (System.Int16) GROUPING_SEPARATOR;
			names[GROUPING_SEPARATOR] = "grouping-separator";
			shared[GROUPING_SEPARATOR] = true;
			
			nameToId["grouping-size"] = (System.Int16) GROUPING_SIZE;
			names[GROUPING_SIZE] = "grouping-size";
			shared[GROUPING_SIZE] = true;
			
			nameToId["letter-value"] = (System.Int16) LETTER_VALUE;
			names[LETTER_VALUE] = "letter-value";
			shared[LETTER_VALUE] = true;
			
			// blank-or-not-blank, column-count, column-gap and extent get allowsInherit and
			// shared.
			nameToId["blank-or-not-blank"] = (System.Int16) BLANK_OR_NOT_BLANK;
			names[BLANK_OR_NOT_BLANK] = "blank-or-not-blank";
			allowsInherit[BLANK_OR_NOT_BLANK] = true;
			shared[BLANK_OR_NOT_BLANK] = true;
			
			nameToId["column-count"] = (System.Int16) COLUMN_COUNT;
			names[COLUMN_COUNT] = "column-count";
			allowsInherit[COLUMN_COUNT] = true;
			shared[COLUMN_COUNT] = true;
			
			nameToId["column-gap"] = (System.Int16) COLUMN_GAP;
			names[COLUMN_GAP] = "column-gap";
			allowsInherit[COLUMN_GAP] = true;
			shared[COLUMN_GAP] = true;
			
			nameToId["extent"] = (System.Int16) EXTENT;
			names[EXTENT] = "extent";
			allowsInherit[EXTENT] = true;
			shared[EXTENT] = true;
			
			// flow-name is shared and cached, with no inheritance flags.
			nameToId["flow-name"] = (System.Int16) FLOW_NAME;
			names[FLOW_NAME] = "flow-name";
			shared[FLOW_NAME] = true;
			cached[FLOW_NAME] = true;
			
			// force-page-count and initial-page-number get allowsInherit and shared.
			nameToId["force-page-count"] = (System.Int16) FORCE_PAGE_COUNT;
			names[FORCE_PAGE_COUNT] = "force-page-count";
			allowsInherit[FORCE_PAGE_COUNT] = true;
			shared[FORCE_PAGE_COUNT] = true;
			
			nameToId["initial-page-number"] = (System.Int16) INITIAL_PAGE_NUMBER;
			names[INITIAL_PAGE_NUMBER] = "initial-page-number";
			allowsInherit[INITIAL_PAGE_NUMBER] = true;
			shared[INITIAL_PAGE_NUMBER] = true;
			
			// master-name and master-reference get shared only, as do media-usage and region-name
			// further down.
			nameToId["master-name"] = (System.Int16) MASTER_NAME;
			names[MASTER_NAME] = "master-name";
			shared[MASTER_NAME] = true;
			
			nameToId["master-reference"] = (System.Int16) MASTER_REFERENCE;
			names[MASTER_REFERENCE] = "master-reference";
			shared[MASTER_REFERENCE] = true;
			
			// maximum-repeats, odd-or-even, page-height, page-position, page-width and precedence
			// get allowsInherit and shared.
			nameToId["maximum-repeats"] = (System.Int16) MAXIMUM_REPEATS;
			names[MAXIMUM_REPEATS] = "maximum-repeats";
			allowsInherit[MAXIMUM_REPEATS] = true;
			shared[MAXIMUM_REPEATS] = true;
			
			nameToId["media-usage"] = (System.Int16) MEDIA_USAGE;
			names[MEDIA_USAGE] = "media-usage";
			shared[MEDIA_USAGE] = true;
			
			nameToId["odd-or-even"] = (System.Int16) ODD_OR_EVEN;
			names[ODD_OR_EVEN] = "odd-or-even";
			allowsInherit[ODD_OR_EVEN] = true;
			shared[ODD_OR_EVEN] = true;
			
			nameToId["page-height"] = (System.Int16) PAGE_HEIGHT;
			names[PAGE_HEIGHT] = "page-height";
			allowsInherit[PAGE_HEIGHT] = true;
			shared[PAGE_HEIGHT] = true;
			
			nameToId["page-position"] = (System.Int16) PAGE_POSITION;
			names[PAGE_POSITION] = "page-position";
			allowsInherit[PAGE_POSITION] = true;
			shared[PAGE_POSITION] = true;
			
			nameToId["page-width"] = (System.Int16) PAGE_WIDTH;
			names[PAGE_WIDTH] = "page-width";
			allowsInherit[PAGE_WIDTH] = true;
			shared[PAGE_WIDTH] = true;
			
			nameToId["precedence"] = (System.Int16) PRECEDENCE;
			names[PRECEDENCE] = "precedence";
			allowsInherit[PRECEDENCE] = true;
			shared[PRECEDENCE] = true;
			
			nameToId["region-name"] = (System.Int16) REGION_NAME;
			names[REGION_NAME] = "region-name";
			shared[REGION_NAME] = true;
			

			
			// border-after-precedence and border-before-precedence get no flags.
			// border-end-precedence is shared, and border-start-precedence again gets none.
			nameToId["border-after-precedence"] = (System.Int16) BORDER_AFTER_PRECEDENCE;
			names[BORDER_AFTER_PRECEDENCE] = "border-after-precedence";

			
			nameToId["border-before-precedence"] = (System.Int16) BORDER_BEFORE_PRECEDENCE;
			names[BORDER_BEFORE_PRECEDENCE] = "border-before-precedence";

			
			// border-collapse and border-separation get inherited and shared, with allowsInherit
			// left false.
			nameToId["border-collapse"] = (System.Int16) BORDER_COLLAPSE;
			names[BORDER_COLLAPSE] = "border-collapse";
			inherited[BORDER_COLLAPSE] = true;
			shared[BORDER_COLLAPSE] = true;
			
			nameToId["border-end-precedence"] = (System.Int16) BORDER_END_PRECEDENCE;
			names[BORDER_END_PRECEDENCE] = "border-end-precedence";
			shared[BORDER_END_PRECEDENCE] = true;
			
			nameToId["border-separation"] = (System.Int16) BORDER_SEPARATION;
			names[BORDER_SEPARATION] = "border-separation";
			inherited[BORDER_SEPARATION] = true;
			shared[BORDER_SEPARATION] = true;
			
			nameToId["border-start-precedence"] = (System.Int16) BORDER_START_PRECEDENCE;
			names[BORDER_START_PRECEDENCE] = "border-start-precedence";

			
			// caption-side carries inherited, allowsInherit and shared.
			nameToId["caption-side"] = (System.Int16) CAPTION_SIDE;
			names[CAPTION_SIDE] = "caption-side";
			inherited[CAPTION_SIDE] = true;
			allowsInherit[CAPTION_SIDE] = true;
			shared[CAPTION_SIDE] = true;
			
			// column-number and empty-cells get no flags. column-width gets cached alone.
			nameToId["column-number"] = (System.Int16) COLUMN_NUMBER;
			names[COLUMN_NUMBER] = "column-number";

			
			nameToId["column-width"] = (System.Int16) COLUMN_WIDTH;
			names[COLUMN_WIDTH] = "column-width";
			cached[COLUMN_WIDTH] = true;
			
			nameToId["empty-cells"] = (System.Int16) EMPTY_CELLS;
			names[EMPTY_CELLS] = "empty-cells";
			
			// ends-row, number-columns-repeated, starts-row, number-rows-spanned and the two
			// table-omit ids get shared. number-columns-spanned and table-layout add cached.
			nameToId["ends-row"] = (System.Int16) ENDS_ROW;
			names[ENDS_ROW] = "ends-row";
			shared[ENDS_ROW] = true;
			
			nameToId["number-columns-repeated"] = (System.Int16) NUMBER_COLUMNS_REPEATED;
			names[NUMBER_COLUMNS_REPEATED] = "number-columns-repeated";
			shared[NUMBER_COLUMNS_REPEATED] = true;
			
			nameToId["number-columns-spanned"] = (System.Int16) NUMBER_COLUMNS_SPANNED;
			names[NUMBER_COLUMNS_SPANNED] = "number-columns-spanned";
			shared[NUMBER_COLUMNS_SPANNED] = true;
			cached[NUMBER_COLUMNS_SPANNED] = true;
			
			nameToId["starts-row"] = (System.Int16) STARTS_ROW;
			names[STARTS_ROW] = "starts-row";
			shared[STARTS_ROW] = true;
			
			nameToId["number-rows-spanned"] = (System.Int16) NUMBER_ROWS_SPANNED;
			names[NUMBER_ROWS_SPANNED] = "number-rows-spanned";
			shared[NUMBER_ROWS_SPANNED] = true;
			
			nameToId["table-layout"] = (System.Int16) TABLE_LAYOUT;
			names[TABLE_LAYOUT] = "table-layout";
			shared[TABLE_LAYOUT] = true;
			cached[TABLE_LAYOUT] = true;
			
			nameToId["table-omit-footer-at-break"] = (System.Int16) TABLE_OMIT_FOOTER_AT_BREAK;
			names[TABLE_OMIT_FOOTER_AT_BREAK] = "table-omit-footer-at-break";
			shared[TABLE_OMIT_FOOTER_AT_BREAK] = true;
			
			nameToId["table-omit-header-at-break"] = (System.Int16) TABLE_OMIT_HEADER_AT_BREAK;
			names[TABLE_OMIT_HEADER_AT_BREAK] = "table-omit-header-at-break";
			shared[TABLE_OMIT_HEADER_AT_BREAK] = true;
			
			// direction and the two glyph-orientation ids get shared only.
			nameToId["direction"] = (System.Int16) DIRECTION;
			names[DIRECTION] = "direction";
			shared[DIRECTION] = true;
			
			nameToId["glyph-orientation-horizontal"] = (System.Int16) GLYPH_ORIENTATION_HORIZONTAL;
			names[GLYPH_ORIENTATION_HORIZONTAL] = "glyph-orientation-horizontal";
			shared[GLYPH_ORIENTATION_HORIZONTAL] = true;
			
			nameToId["glyph-orientation-vertical"] = (System.Int16) GLYPH_ORIENTATION_VERTICAL;
			names[GLYPH_ORIENTATION_VERTICAL] = "glyph-orientation-vertical";
			shared[GLYPH_ORIENTATION_VERTICAL] = true;
			
			// text-altitude and text-depth get allowsInherit only.
			nameToId["text-altitude"] = (System.Int16) TEXT_ALTITUDE;
			names[TEXT_ALTITUDE] = "text-altitude";
			allowsInherit[TEXT_ALTITUDE] = true;
			
			nameToId["text-depth"] = (System.Int16) TEXT_DEPTH;
			names[TEXT_DEPTH] = "text-depth";
			allowsInherit[TEXT_DEPTH] = true;
			
			// unicode-bidi gets shared only. writing-mode, next, gets inherited and shared without
			// allowsInherit.
			nameToId["unicode-bidi"] = (System.Int16) UNICODE_BIDI;
			names[UNICODE_BIDI] = "unicode-bidi";
			shared[UNICODE_BIDI] = true;
			
			nameToId["writing-mode"] = (System.Int16) WRITING_MODE;
			names[WRITING_MODE] = "writing-mode";
			inherited[WRITING_MODE] = true;
			shared[WRITING_MODE] = true;
			
			// content-type gets shared only.
			nameToId["content-type"] = (System.Int16) CONTENT_TYPE;
			names[CONTENT_TYPE] = "content-type";
			shared[CONTENT_TYPE] = true;
			
			// id is the third and last id with appendEvenIfNotInherited.
			nameToId["id"] = (System.Int16) ID;
			names[ID] = "id";
			appendEvenIfNotInherited[ID] = true;
			
			// index-key and ref-index-key get no flags.
			nameToId["index-key"] = (System.Int16) INDEX_KEY;
			names[INDEX_KEY] = "index-key";

			
			nameToId["ref-index-key"] = (System.Int16) REF_INDEX_KEY;
			names[REF_INDEX_KEY] = "ref-index-key";

			
			// provisional-label-separation gets allowsInherit and shared.
			// provisional-distance-between-starts also gets inherited.
			nameToId["provisional-label-separation"] = (System.Int16) PROVISIONAL_LABEL_SEPARATION;
			names[PROVISIONAL_LABEL_SEPARATION] = "provisional-label-separation";
			allowsInherit[PROVISIONAL_LABEL_SEPARATION] = true;
			shared[PROVISIONAL_LABEL_SEPARATION] = true;
			
			nameToId["provisional-distance-between-starts"] = (System.Int16) PROVISIONAL_DISTANCE_BETWEEN_STARTS;
			names[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = "provisional-distance-between-starts";
			inherited[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
			allowsInherit[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
			shared[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = true;
			
			// ref-id and src get allowsInherit only. score-spaces and visibility get inherited,
			// allowsInherit and shared, and z-index gets allowsInherit and shared.
			nameToId["ref-id"] = (System.Int16) REF_ID;
			names[REF_ID] = "ref-id";
			allowsInherit[REF_ID] = true;
			
			nameToId["score-spaces"] = (System.Int16) SCORE_SPACES;
			names[SCORE_SPACES] = "score-spaces";
			inherited[SCORE_SPACES] = true;
			allowsInherit[SCORE_SPACES] = true;
			shared[SCORE_SPACES] = true;
			
			nameToId["src"] = (System.Int16) SRC;
			names[SRC] = "src";
			allowsInherit[SRC] = true;
			
			nameToId["visibility"] = (System.Int16) VISIBILITY;
			names[VISIBILITY] = "visibility";
			inherited[VISIBILITY] = true;
			allowsInherit[VISIBILITY] = true;
			shared[VISIBILITY] = true;
			
			nameToId["z-index"] = (System.Int16) Z_INDEX;
			names[Z_INDEX] = "z-index";
			allowsInherit[Z_INDEX] = true;
			shared[Z_INDEX] = true;

			// The first entry after the unused 231 to 252 range. The four space component ids get
			// no flags. space-precedence and length-conditional-conditionality, next, get shared.
			nameToId["space-minimum"] = (System.Int16) SPACE_MINIMUM;
			names[SPACE_MINIMUM] = "space-minimum";
			
			nameToId["space-maximum"] = (System.Int16) SPACE_MAXIMUM;
			names[SPACE_MAXIMUM] = "space-maximum";
			
			nameToId["space-optimum"] = (System.Int16) SPACE_OPTIMUM;
			names[SPACE_OPTIMUM] = "space-optimum";
			
			nameToId["space-retain"] = (System.Int16) SPACE_RETAIN;
			names[SPACE_RETAIN] = "space-retain";

			
			nameToId["space-precedence"] = (System.Int16) SPACE_PRECEDENCE;
			names[SPACE_PRECEDENCE] = "space-precedence";
			shared[SPACE_PRECEDENCE] = true;
			
			nameToId["length-conditional-conditionality"] = (System.Int16) LENGTH_CONDITIONAL_CONDITIONALITY;
			names[LENGTH_CONDITIONAL_CONDITIONALITY] = "length-conditional-conditionality";
			shared[LENGTH_CONDITIONAL_CONDITIONALITY] = true;
			
			// The two progression-direction ids (259, 260) get shared only.
			nameToId["inline-progression-direction"] = (System.Int16) INLINE_PROGRESSION_DIRECTION;
			names[INLINE_PROGRESSION_DIRECTION] = "inline-progression-direction";
			shared[INLINE_PROGRESSION_DIRECTION] = true;
			
			nameToId["block-progression-direction"] = (System.Int16) BLOCK_PROGRESSION_DIRECTION;
			names[BLOCK_PROGRESSION_DIRECTION] = "block-progression-direction";
			shared[BLOCK_PROGRESSION_DIRECTION] = true;
			

			// hyperlinknumber gets inherited alone.
			nameToId["hyperlinknumber"] = (System.Int16) HYPERLINKNUMBER;
			names[HYPERLINKNUMBER] = "hyperlinknumber";
			inherited[HYPERLINKNUMBER] = true;


			// subject through open (262 to 269) get only a name and a map entry.
			nameToId["subject"] = (System.Int16) SUBJECT;
			names[SUBJECT] = "subject";
			
			nameToId["author"] = (System.Int16) AUTHOR;
			names[AUTHOR] = "author";
			
			nameToId["keywords"] = (System.Int16) KEYWORDS;
			names[KEYWORDS] = "keywords";
			
			nameToId["title"] = (System.Int16) TITLE;
			names[TITLE] = "title";
			
			nameToId["creator"] = (System.Int16) CREATOR;
			names[CREATOR] = "creator";
			
			nameToId["page-mode"] = (System.Int16) PAGE_MODE;
			names[PAGE_MODE] = "page-mode";
			
			nameToId["dpi"] = (System.Int16) DPI;
			names[DPI] = "dpi";
			
			nameToId["open"] = (System.Int16) OPEN;
			names[OPEN] = "open";
			
			// kern gets inherited alone, without allowsInherit.
			nameToId["kern"] = (System.Int16) KERN;
			names[KERN] = "kern";
			inherited[KERN] = true;
			
			// The four counter ids get no flags, and neither do the three score-color ids after
			// them.
			nameToId["counter-name"] = (System.Int16) COUNTER_NAME;
			names[COUNTER_NAME] = "counter-name";
			
			nameToId["counter-post-increment"] = (System.Int16) COUNTER_POST_INCREMENT;
			names[COUNTER_POST_INCREMENT] = "counter-post-increment";
			
			nameToId["counter-pre-increment"] = (System.Int16) COUNTER_PRE_INCREMENT;
			names[COUNTER_PRE_INCREMENT] = "counter-pre-increment";
			
			nameToId["counter-initial-value"] = (System.Int16) COUNTER_INITIAL_VALUE;
			names[COUNTER_INITIAL_VALUE] = "counter-initial-value";
			
			nameToId["underline-score-color"] = (System.Int16) UNDERLINE_SCORE_COLOR;
			names[UNDERLINE_SCORE_COLOR] = "underline-score-color";
			
			nameToId["overline-score-color"] = (System.Int16) OVERLINE_SCORE_COLOR;
			names[OVERLINE_SCORE_COLOR] = "overline-score-color";
			
			nameToId["through-score-color"] = (System.Int16) THROUGH_SCORE_COLOR;
			names[THROUGH_SCORE_COLOR] = "through-score-color";
			
			// The three within ids, the five component names minimum through length, the three
			// range ids and the two bsep ids all get a name and a map entry only.
			nameToId["within-column"] = (System.Int16) WITHIN_COLUMN;
			names[WITHIN_COLUMN] = "within-column";
			
			nameToId["within-page"] = (System.Int16) WITHIN_PAGE;
			names[WITHIN_PAGE] = "within-page";
			
			nameToId["within-line"] = (System.Int16) WITHIN_LINE;
			names[WITHIN_LINE] = "within-line";
			
			nameToId["minimum"] = (System.Int16) MINIMUM;
			names[MINIMUM] = "minimum";
			
			nameToId["maximum"] = (System.Int16) MAXIMUM;
			names[MAXIMUM] = "maximum";
			
			nameToId["optimum"] = (System.Int16) OPTIMUM;
			names[OPTIMUM] = "optimum";
			
			nameToId["conditionality"] = (System.Int16) CONDITIONALITY;
			names[CONDITIONALITY] = "conditionality";
			
			nameToId["length"] = (System.Int16) LENGTH;
			names[LENGTH] = "length";
			
			nameToId["range-minimum"] = (System.Int16) RANGE_MINIMUM;
			names[RANGE_MINIMUM] = "range-minimum";
			
			nameToId["range-maximum"] = (System.Int16) RANGE_MAXIMUM;
			names[RANGE_MAXIMUM] = "range-maximum";
			
			nameToId["range-optimum"] = (System.Int16) RANGE_OPTIMUM;
			names[RANGE_OPTIMUM] = "range-optimum";
			
			nameToId["bsep-block-progression-direction"] = (System.Int16) BSEP_BLOCK_PROGRESSION_DIRECTION;
			names[BSEP_BLOCK_PROGRESSION_DIRECTION] = "bsep-block-progression-direction";
			
			nameToId["bsep-inline-progression-direction"] = (System.Int16) BSEP_INLINE_PROGRESSION_DIRECTION;
			names[BSEP_INLINE_PROGRESSION_DIRECTION] = "bsep-inline-progression-direction";
			
			// The key for this id uses a hyphenated prefix, while the bleed, trim and overprint
			// keys below use a colon. A lookup must use the exact string stored here, since the
			// map is keyed by the full name.
			nameToId["ibex-warning-on-overflow"] = (System.Int16) WARNING_ON_OVERFLOW;
			names[WARNING_ON_OVERFLOW] = "ibex-warning-on-overflow";
			
			// The four bleed ids get allowsInherit and shared. Their keys contain a colon, so they
			// are found only when the attribute name is passed with that prefix intact.
			nameToId["ibex:bleed-top-width"] = (System.Int16) BLEED_TOP_WIDTH;
			names[BLEED_TOP_WIDTH] = "ibex:bleed-top-width";
			allowsInherit[BLEED_TOP_WIDTH] = true;
			shared[BLEED_TOP_WIDTH] = true;
			
			nameToId["ibex:bleed-left-width"] = (System.Int16) BLEED_LEFT_WIDTH;
			names[BLEED_LEFT_WIDTH] = "ibex:bleed-left-width";
			allowsInherit[BLEED_LEFT_WIDTH] = true;
			shared[BLEED_LEFT_WIDTH] = true;
			
			nameToId["ibex:bleed-bottom-width"] = (System.Int16) BLEED_BOTTOM_WIDTH;
			names[BLEED_BOTTOM_WIDTH] = "ibex:bleed-bottom-width";
			allowsInherit[BLEED_BOTTOM_WIDTH] = true;
			shared[BLEED_BOTTOM_WIDTH] = true;
			
			nameToId["ibex:bleed-right-width"] = (System.Int16) BLEED_RIGHT_WIDTH;
			names[BLEED_RIGHT_WIDTH] = "ibex:bleed-right-width";
			allowsInherit[BLEED_RIGHT_WIDTH] = true;
			shared[BLEED_RIGHT_WIDTH] = true;

			// The trim ids, 297 to 300, use the same colon-prefixed keys and the same
			// allowsInherit and shared pair as bleed.
			nameToId["ibex:trim-top-width"] = (System.Int16) TRIM_TOP_WIDTH;
			names[TRIM_TOP_WIDTH] = "ibex:trim-top-width";
			allowsInherit[TRIM_TOP_WIDTH] = true;
			shared[TRIM_TOP_WIDTH] = true;
			
			nameToId["ibex:trim-left-width"] = (System.Int16) TRIM_LEFT_WIDTH;
			names[TRIM_LEFT_WIDTH] = "ibex:trim-left-width";
			allowsInherit[TRIM_LEFT_WIDTH] = true;
			shared[TRIM_LEFT_WIDTH] = true;
			
			nameToId["ibex:trim-bottom-width"] = (System.Int16) TRIM_BOTTOM_WIDTH;
			names[TRIM_BOTTOM_WIDTH] = "ibex:trim-bottom-width";
			allowsInherit[TRIM_BOTTOM_WIDTH] = true;
			shared[TRIM_BOTTOM_WIDTH] = true;
			
			nameToId["ibex:trim-right-width"] = (System.Int16) TRIM_RIGHT_WIDTH;
			names[TRIM_RIGHT_WIDTH] = "ibex:trim-right-width";
			allowsInherit[TRIM_RIGHT_WIDTH] = true;
			shared[TRIM_RIGHT_WIDTH] = true;
			
			// The three overprint ids get shared only. OVERPRINT_MODE is the last table entry, at
			// index 304.
			nameToId["ibex:overprint-stroking"] = (System.Int16) OVERPRINT_STROKING;
			names[OVERPRINT_STROKING] = "ibex:overprint-stroking";
			shared[OVERPRINT_STROKING] = true;
			
			nameToId["ibex:overprint-nonstroking"] = (System.Int16) OVERPRINT_NONSTROKING;
			names[OVERPRINT_NONSTROKING] = "ibex:overprint-nonstroking";
			shared[OVERPRINT_NONSTROKING] = true;
			
			nameToId["ibex:overprint-mode"] = (System.Int16) OVERPRINT_MODE;
			names[OVERPRINT_MODE] = "ibex:overprint-mode";
			shared[OVERPRINT_MODE] = true;
			
			// GetConstructor with this one-element array matches only a public instance
			// constructor whose parameter list is exactly one RenderingContext. It returns null
			// rather than throwing when a type has no such constructor.
			System.Type[] constructorArgs = new System.Type[] {typeof(RenderingContext)};
		 
			// All the reflection lookups share this single try. If one line throws, that slot and
			// every slot assigned after it stay null, while slots assigned before it keep their
			// constructors.
			try 
			{ 
				
			// Each line pairs an id constant with a property type, and nothing checks that the two
			// describe the same property. The type name is resolved at compile time, so a misspelt
			// type fails the build, not this constructor.
			_constructors[SOURCE_DOCUMENT] = typeof(xslfo.properties.generated.SourceDocumentProperty).GetConstructor(constructorArgs);
			
			_constructors[ROLE] = typeof(xslfo.properties.generated.RoleProperty).GetConstructor(constructorArgs);
			
			_constructors[ABSOLUTE_POSITION] = typeof(xslfo.properties.generated.AbsolutePositionProperty).GetConstructor(constructorArgs);
			
			_constructors[TOP] = typeof(xslfo.properties.generated.TopProperty).GetConstructor(constructorArgs);
			
			_constructors[RIGHT] = typeof(xslfo.properties.generated.RightProperty).GetConstructor(constructorArgs);
			
			_constructors[BOTTOM] = typeof(xslfo.properties.generated.BottomProperty).GetConstructor(constructorArgs);
			
			_constructors[LEFT] = typeof(xslfo.properties.generated.LeftProperty).GetConstructor(constructorArgs);
			
			_constructors[AZIMUTH] = typeof(xslfo.properties.generated.AzimuthProperty).GetConstructor(constructorArgs);
			
			_constructors[CUE_AFTER] = typeof(xslfo.properties.generated.CueAfterProperty).GetConstructor(constructorArgs);
			
			_constructors[CUE_BEFORE] = typeof(xslfo.properties.generated.CueBeforeProperty).GetConstructor(constructorArgs);
			
			_constructors[ELEVATION] = typeof(xslfo.properties.generated.ElevationProperty).GetConstructor(constructorArgs);
			
			_constructors[PAUSE_AFTER] = typeof(xslfo.properties.generated.PauseAfterProperty).GetConstructor(constructorArgs);
			
			_constructors[PAUSE_BEFORE] = typeof(xslfo.properties.generated.PauseBeforeProperty).GetConstructor(constructorArgs);
			
			_constructors[PITCH] = typeof(xslfo.properties.generated.PitchProperty).GetConstructor(constructorArgs);
			
			_constructors[PITCH_RANGE] = typeof(xslfo.properties.generated.PitchRangeProperty).GetConstructor(constructorArgs);
			
			_constructors[PLAY_DURING] = typeof(xslfo.properties.generated.PlayDuringProperty).GetConstructor(constructorArgs);
			
			_constructors[RICHNESS] = typeof(xslfo.properties.generated.RichnessProperty).GetConstructor(constructorArgs);
			
			_constructors[SPEAK] = typeof(xslfo.properties.generated.SpeakProperty).GetConstructor(constructorArgs);
			
			_constructors[SPEAK_HEADER] = typeof(xslfo.properties.generated.SpeakHeaderProperty).GetConstructor(constructorArgs);
			
			_constructors[SPEAK_NUMERAL] = typeof(xslfo.properties.generated.SpeakNumeralProperty).GetConstructor(constructorArgs);
			
			_constructors[SPEAK_PUNCTUATION] = typeof(xslfo.properties.generated.SpeakPunctuationProperty).GetConstructor(constructorArgs);
			
			_constructors[SPEAK_RATE] = typeof(xslfo.properties.generated.SpeakRateProperty).GetConstructor(constructorArgs);
			
			_constructors[STRESS] = typeof(xslfo.properties.generated.StressProperty).GetConstructor(constructorArgs);
			
			_constructors[VOICE_FAMILY] = typeof(xslfo.properties.generated.VoiceFamilyProperty).GetConstructor(constructorArgs);
			
			_constructors[VOLUME] = typeof(xslfo.properties.generated.VolumeProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_ATTACHMENT] = typeof(xslfo.properties.generated.BackgroundAttachmentProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_COLOR] = typeof(xslfo.properties.generated.BackgroundColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_IMAGE] = typeof(xslfo.properties.generated.BackgroundImageProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_REPEAT] = typeof(xslfo.properties.generated.BackgroundRepeatProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_POSITION_HORIZONTAL] = typeof(xslfo.properties.generated.BackgroundPositionHorizontalProperty).GetConstructor(constructorArgs);
			
			_constructors[BACKGROUND_POSITION_VERTICAL] = typeof(xslfo.properties.generated.BackgroundPositionVerticalProperty).GetConstructor(constructorArgs);
			
			// The relative border ids get their own constructors, separate from the absolute ids
			// they map to. An instance can therefore be built for border-before-width itself, not
			// only for border-top-width.
			_constructors[BORDER_BEFORE_COLOR] = typeof(xslfo.properties.generated.BorderBeforeColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BEFORE_STYLE] = typeof(xslfo.properties.generated.BorderBeforeStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BEFORE_WIDTH] = typeof(xslfo.properties.generated.BorderBeforeWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_AFTER_COLOR] = typeof(xslfo.properties.generated.BorderAfterColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_AFTER_STYLE] = typeof(xslfo.properties.generated.BorderAfterStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_AFTER_WIDTH] = typeof(xslfo.properties.generated.BorderAfterWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_START_COLOR] = typeof(xslfo.properties.generated.BorderStartColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_START_STYLE] = typeof(xslfo.properties.generated.BorderStartStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_START_WIDTH] = typeof(xslfo.properties.generated.BorderStartWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_END_COLOR] = typeof(xslfo.properties.generated.BorderEndColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_END_STYLE] = typeof(xslfo.properties.generated.BorderEndStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_END_WIDTH] = typeof(xslfo.properties.generated.BorderEndWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_TOP_COLOR] = typeof(xslfo.properties.generated.BorderTopColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_TOP_STYLE] = typeof(xslfo.properties.generated.BorderTopStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_TOP_WIDTH] = typeof(xslfo.properties.generated.BorderTopWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BOTTOM_COLOR] = typeof(xslfo.properties.generated.BorderBottomColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BOTTOM_STYLE] = typeof(xslfo.properties.generated.BorderBottomStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BOTTOM_WIDTH] = typeof(xslfo.properties.generated.BorderBottomWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_LEFT_COLOR] = typeof(xslfo.properties.generated.BorderLeftColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_LEFT_STYLE] = typeof(xslfo.properties.generated.BorderLeftStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_LEFT_WIDTH] = typeof(xslfo.properties.generated.BorderLeftWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_RIGHT_COLOR] = typeof(xslfo.properties.generated.BorderRightColorProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_RIGHT_STYLE] = typeof(xslfo.properties.generated.BorderRightStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_RIGHT_WIDTH] = typeof(xslfo.properties.generated.BorderRightWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_BEFORE] = typeof(xslfo.properties.generated.PaddingBeforeProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_AFTER] = typeof(xslfo.properties.generated.PaddingAfterProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_START] = typeof(xslfo.properties.generated.PaddingStartProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_END] = typeof(xslfo.properties.generated.PaddingEndProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_TOP] = typeof(xslfo.properties.generated.PaddingTopProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_BOTTOM] = typeof(xslfo.properties.generated.PaddingBottomProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_LEFT] = typeof(xslfo.properties.generated.PaddingLeftProperty).GetConstructor(constructorArgs);
			
			_constructors[PADDING_RIGHT] = typeof(xslfo.properties.generated.PaddingRightProperty).GetConstructor(constructorArgs);
			
			// The font-family constructor lookup. Its id carries every flag except relative.
			_constructors[FONT_FAMILY] = typeof(xslfo.properties.generated.FontFamilyProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_SELECTION_STRATEGY] = typeof(xslfo.properties.generated.FontSelectionStrategyProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_SIZE] = typeof(xslfo.properties.generated.FontSizeProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_STRETCH] = typeof(xslfo.properties.generated.FontStretchProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_SIZE_ADJUST] = typeof(xslfo.properties.generated.FontSizeAdjustProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_STYLE] = typeof(xslfo.properties.generated.FontStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_VARIANT] = typeof(xslfo.properties.generated.FontVariantProperty).GetConstructor(constructorArgs);
			
			_constructors[FONT_WEIGHT] = typeof(xslfo.properties.generated.FontWeightProperty).GetConstructor(constructorArgs);
			
			_constructors[COUNTRY] = typeof(xslfo.properties.generated.CountryProperty).GetConstructor(constructorArgs);
			
			_constructors[LANGUAGE] = typeof(xslfo.properties.generated.LanguageProperty).GetConstructor(constructorArgs);
			
			_constructors[SCRIPT] = typeof(xslfo.properties.generated.ScriptProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATE] = typeof(xslfo.properties.generated.HyphenateProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATION_CHARACTER] = typeof(xslfo.properties.generated.HyphenationCharacterProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATION_PUSH_CHARACTER_COUNT] = typeof(xslfo.properties.generated.HyphenationPushCharacterCountProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATION_REMAIN_CHARACTER_COUNT] = typeof(xslfo.properties.generated.HyphenationRemainCharacterCountProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATION_LADDER_COUNT] = typeof(xslfo.properties.generated.HyphenationLadderCountProperty).GetConstructor(constructorArgs);
			
			_constructors[MARGIN_TOP] = typeof(xslfo.properties.generated.MarginTopProperty).GetConstructor(constructorArgs);
			
			_constructors[MARGIN_BOTTOM] = typeof(xslfo.properties.generated.MarginBottomProperty).GetConstructor(constructorArgs);
			
			_constructors[MARGIN_LEFT] = typeof(xslfo.properties.generated.MarginLeftProperty).GetConstructor(constructorArgs);
			
			_constructors[MARGIN_RIGHT] = typeof(xslfo.properties.generated.MarginRightProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_BEFORE] = typeof(xslfo.properties.generated.SpaceBeforeProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_AFTER] = typeof(xslfo.properties.generated.SpaceAfterProperty).GetConstructor(constructorArgs);
			
			_constructors[START_INDENT] = typeof(xslfo.properties.generated.StartIndentProperty).GetConstructor(constructorArgs);
			
			_constructors[END_INDENT] = typeof(xslfo.properties.generated.EndIndentProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_END] = typeof(xslfo.properties.generated.SpaceEndProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_START] = typeof(xslfo.properties.generated.SpaceStartProperty).GetConstructor(constructorArgs);
			
			_constructors[RELATIVE_POSITION] = typeof(xslfo.properties.generated.RelativePositionProperty).GetConstructor(constructorArgs);
			
			_constructors[ALIGNMENT_ADJUST] = typeof(xslfo.properties.generated.AlignmentAdjustProperty).GetConstructor(constructorArgs);
			
			_constructors[ALIGNMENT_BASELINE] = typeof(xslfo.properties.generated.AlignmentBaselineProperty).GetConstructor(constructorArgs);
			
			_constructors[BASELINE_SHIFT] = typeof(xslfo.properties.generated.BaselineShiftProperty).GetConstructor(constructorArgs);
			
			_constructors[DISPLAY_ALIGN] = typeof(xslfo.properties.generated.DisplayAlignProperty).GetConstructor(constructorArgs);
			
			_constructors[DOMINANT_BASELINE] = typeof(xslfo.properties.generated.DominantBaselineProperty).GetConstructor(constructorArgs);
			
			_constructors[RELATIVE_ALIGN] = typeof(xslfo.properties.generated.RelativeAlignProperty).GetConstructor(constructorArgs);
			
			// block-progression-dimension and inline-progression-dimension get their own
			// constructors, just like the HEIGHT and WIDTH ids they map to.
			_constructors[BLOCK_PROGRESSION_DIMENSION] = typeof(xslfo.properties.generated.BlockProgressionDimensionProperty).GetConstructor(constructorArgs);
			
			_constructors[CONTENT_HEIGHT] = typeof(xslfo.properties.generated.ContentHeightProperty).GetConstructor(constructorArgs);
			
			_constructors[CONTENT_WIDTH] = typeof(xslfo.properties.generated.ContentWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[HEIGHT] = typeof(xslfo.properties.generated.HeightProperty).GetConstructor(constructorArgs);
			
			_constructors[INLINE_PROGRESSION_DIMENSION] = typeof(xslfo.properties.generated.InlineProgressionDimensionProperty).GetConstructor(constructorArgs);
			
			_constructors[MAX_HEIGHT] = typeof(xslfo.properties.generated.MaxHeightProperty).GetConstructor(constructorArgs);
			
			_constructors[MAX_WIDTH] = typeof(xslfo.properties.generated.MaxWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[MIN_HEIGHT] = typeof(xslfo.properties.generated.MinHeightProperty).GetConstructor(constructorArgs);
			
			_constructors[MIN_WIDTH] = typeof(xslfo.properties.generated.MinWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[SCALING] = typeof(xslfo.properties.generated.ScalingProperty).GetConstructor(constructorArgs);
			
			_constructors[SCALING_METHOD] = typeof(xslfo.properties.generated.ScalingMethodProperty).GetConstructor(constructorArgs);
			
			_constructors[WIDTH] = typeof(xslfo.properties.generated.WidthProperty).GetConstructor(constructorArgs);
			
			_constructors[HYPHENATION_KEEP] = typeof(xslfo.properties.generated.HyphenationKeepProperty).GetConstructor(constructorArgs);
			
			_constructors[LAST_LINE_END_INDENT] = typeof(xslfo.properties.generated.LastLineEndIndentProperty).GetConstructor(constructorArgs);
			
			_constructors[LINE_HEIGHT] = typeof(xslfo.properties.generated.LineHeightProperty).GetConstructor(constructorArgs);
			
			_constructors[LINE_HEIGHT_SHIFT_ADJUSTMENT] = typeof(xslfo.properties.generated.LineHeightShiftAdjustmentProperty).GetConstructor(constructorArgs);
			
			_constructors[LINE_STACKING_STRATEGY] = typeof(xslfo.properties.generated.LineStackingStrategyProperty).GetConstructor(constructorArgs);
			
			_constructors[LINEFEED_TREATMENT] = typeof(xslfo.properties.generated.LinefeedTreatmentProperty).GetConstructor(constructorArgs);
			
			_constructors[WHITE_SPACE_TREATMENT] = typeof(xslfo.properties.generated.WhiteSpaceTreatmentProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_ALIGN] = typeof(xslfo.properties.generated.TextAlignProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_ALIGN_LAST] = typeof(xslfo.properties.generated.TextAlignLastProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_INDENT] = typeof(xslfo.properties.generated.TextIndentProperty).GetConstructor(constructorArgs);
			
			_constructors[WHITE_SPACE_COLLAPSE] = typeof(xslfo.properties.generated.WhiteSpaceCollapseProperty).GetConstructor(constructorArgs);
			
			_constructors[WRAP_OPTION] = typeof(xslfo.properties.generated.WrapOptionProperty).GetConstructor(constructorArgs);
			
			_constructors[CHARACTER] = typeof(xslfo.properties.generated.CharacterProperty).GetConstructor(constructorArgs);
			
			_constructors[LETTER_SPACING] = typeof(xslfo.properties.generated.LetterSpacingProperty).GetConstructor(constructorArgs);
			
			_constructors[SUPPRESS_AT_LINE_BREAK] = typeof(xslfo.properties.generated.SuppressAtLineBreakProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_DECORATION_UNDERLINE] = typeof(xslfo.properties.generated.TextDecorationUnderlineProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_DECORATION_OVERLINE] = typeof(xslfo.properties.generated.TextDecorationOverlineProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_DECORATION_LINE_THROUGH] = typeof(xslfo.properties.generated.TextDecorationLineThroughProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_SHADOW] = typeof(xslfo.properties.generated.TextShadowProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_TRANSFORM] = typeof(xslfo.properties.generated.TextTransformProperty).GetConstructor(constructorArgs);
			
			_constructors[TREAT_AS_WORD_SPACE] = typeof(xslfo.properties.generated.TreatAsWordSpaceProperty).GetConstructor(constructorArgs);
			
			_constructors[WORD_SPACING] = typeof(xslfo.properties.generated.WordSpacingProperty).GetConstructor(constructorArgs);
			
			_constructors[COLOR] = typeof(xslfo.properties.generated.ColorProperty).GetConstructor(constructorArgs);
			
			_constructors[COLOR_PROFILE_NAME] = typeof(xslfo.properties.generated.ColorProfileNameProperty).GetConstructor(constructorArgs);
			
			_constructors[RENDERING_INTENT] = typeof(xslfo.properties.generated.RenderingIntentProperty).GetConstructor(constructorArgs);
			
			_constructors[CLEAR] = typeof(xslfo.properties.generated.ClearProperty).GetConstructor(constructorArgs);
			
			_constructors[FLOAT] = typeof(xslfo.properties.generated.FloatProperty).GetConstructor(constructorArgs);
			
			_constructors[INTRUSION_DISPLACE] = typeof(xslfo.properties.generated.IntrusionDisplaceProperty).GetConstructor(constructorArgs);
			
			_constructors[BREAK_AFTER] = typeof(xslfo.properties.generated.BreakAfterProperty).GetConstructor(constructorArgs);
			
			_constructors[BREAK_BEFORE] = typeof(xslfo.properties.generated.BreakBeforeProperty).GetConstructor(constructorArgs);
			
			_constructors[KEEP_TOGETHER] = typeof(xslfo.properties.generated.KeepTogetherProperty).GetConstructor(constructorArgs);
			
			_constructors[KEEP_WITH_NEXT] = typeof(xslfo.properties.generated.KeepWithNextProperty).GetConstructor(constructorArgs);
			
			_constructors[KEEP_WITH_PREVIOUS] = typeof(xslfo.properties.generated.KeepWithPreviousProperty).GetConstructor(constructorArgs);
			
			_constructors[ORPHANS] = typeof(xslfo.properties.generated.OrphansProperty).GetConstructor(constructorArgs);
			
			_constructors[WIDOWS] = typeof(xslfo.properties.generated.WidowsProperty).GetConstructor(constructorArgs);
			
			_constructors[CLIP] = typeof(xslfo.properties.generated.ClipProperty).GetConstructor(constructorArgs);
			
			_constructors[OVERFLOW] = typeof(xslfo.properties.generated.OverflowProperty).GetConstructor(constructorArgs);
			
			_constructors[REFERENCE_ORIENTATION] = typeof(xslfo.properties.generated.ReferenceOrientationProperty).GetConstructor(constructorArgs);
			
			_constructors[SPAN] = typeof(xslfo.properties.generated.SpanProperty).GetConstructor(constructorArgs);
			
			_constructors[LEADER_ALIGNMENT] = typeof(xslfo.properties.generated.LeaderAlignmentProperty).GetConstructor(constructorArgs);
			
			_constructors[LEADER_PATTERN] = typeof(xslfo.properties.generated.LeaderPatternProperty).GetConstructor(constructorArgs);
			
			_constructors[LEADER_PATTERN_WIDTH] = typeof(xslfo.properties.generated.LeaderPatternWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[LEADER_LENGTH] = typeof(xslfo.properties.generated.LeaderLengthProperty).GetConstructor(constructorArgs);
			
			_constructors[RULE_STYLE] = typeof(xslfo.properties.generated.RuleStyleProperty).GetConstructor(constructorArgs);
			
			_constructors[RULE_THICKNESS] = typeof(xslfo.properties.generated.RuleThicknessProperty).GetConstructor(constructorArgs);
			
			_constructors[ACTIVE_STATE] = typeof(xslfo.properties.generated.ActiveStateProperty).GetConstructor(constructorArgs);
			
			_constructors[AUTO_RESTORE] = typeof(xslfo.properties.generated.AutoRestoreProperty).GetConstructor(constructorArgs);
			
			_constructors[CASE_NAME] = typeof(xslfo.properties.generated.CaseNameProperty).GetConstructor(constructorArgs);
			
			_constructors[CASE_TITLE] = typeof(xslfo.properties.generated.CaseTitleProperty).GetConstructor(constructorArgs);
			
			_constructors[DESTINATION_PLACEMENT_OFFSET] = typeof(xslfo.properties.generated.DestinationPlacementOffsetProperty).GetConstructor(constructorArgs);
			
			// The three ids flagged appendEvenIfNotInherited (159, 161 and, at 2033, 221) get
			// constructors here like any other.
			_constructors[EXTERNAL_DESTINATION] = typeof(xslfo.properties.generated.ExternalDestinationProperty).GetConstructor(constructorArgs);
			
			_constructors[INDICATE_DESTINATION] = typeof(xslfo.properties.generated.IndicateDestinationProperty).GetConstructor(constructorArgs);
			
			_constructors[INTERNAL_DESTINATION] = typeof(xslfo.properties.generated.InternalDestinationProperty).GetConstructor(constructorArgs);
			
			_constructors[SHOW_DESTINATION] = typeof(xslfo.properties.generated.ShowDestinationProperty).GetConstructor(constructorArgs);
			
			_constructors[STARTING_STATE] = typeof(xslfo.properties.generated.StartingStateProperty).GetConstructor(constructorArgs);
			
			_constructors[SWITCH_TO] = typeof(xslfo.properties.generated.SwitchToProperty).GetConstructor(constructorArgs);
			
			_constructors[TARGET_PRESENTATION_CONTEXT] = typeof(xslfo.properties.generated.TargetPresentationContextProperty).GetConstructor(constructorArgs);
			
			_constructors[TARGET_PROCESSING_CONTEXT] = typeof(xslfo.properties.generated.TargetProcessingContextProperty).GetConstructor(constructorArgs);
			
			_constructors[TARGET_STYLESHEET] = typeof(xslfo.properties.generated.TargetStylesheetProperty).GetConstructor(constructorArgs);
			
			_constructors[MARKER_CLASS_NAME] = typeof(xslfo.properties.generated.MarkerClassNameProperty).GetConstructor(constructorArgs);
			
			_constructors[RETRIEVE_CLASS_NAME] = typeof(xslfo.properties.generated.RetrieveClassNameProperty).GetConstructor(constructorArgs);
			
			_constructors[RETRIEVE_POSITION] = typeof(xslfo.properties.generated.RetrievePositionProperty).GetConstructor(constructorArgs);
			
			_constructors[RETRIEVE_BOUNDARY] = typeof(xslfo.properties.generated.RetrieveBoundaryProperty).GetConstructor(constructorArgs);
			
			_constructors[RETRIEVE_POSITION_WITHIN_TABLE] = typeof(xslfo.properties.generated.RetrievePositionWithinTableProperty).GetConstructor(constructorArgs);
			
			_constructors[RETRIEVE_BOUNDARY_WITHIN_TABLE] = typeof(xslfo.properties.generated.RetrieveBoundaryWithinTableProperty).GetConstructor(constructorArgs);
			
			_constructors[FORMAT] = typeof(xslfo.properties.generated.FormatProperty).GetConstructor(constructorArgs);
			
			_constructors[GROUPING_SEPARATOR] = typeof(xslfo.properties.generated.GroupingSeparatorProperty).GetConstructor(constructorArgs);
			
			_constructors[GROUPING_SIZE] = typeof(xslfo.properties.generated.GroupingSizeProperty).GetConstructor(constructorArgs);
			
			_constructors[LETTER_VALUE] = typeof(xslfo.properties.generated.LetterValueProperty).GetConstructor(constructorArgs);
			
			_constructors[BLANK_OR_NOT_BLANK] = typeof(xslfo.properties.generated.BlankOrNotBlankProperty).GetConstructor(constructorArgs);
			
			_constructors[COLUMN_COUNT] = typeof(xslfo.properties.generated.ColumnCountProperty).GetConstructor(constructorArgs);
			
			_constructors[COLUMN_GAP] = typeof(xslfo.properties.generated.ColumnGapProperty).GetConstructor(constructorArgs);
			
			_constructors[EXTENT] = typeof(xslfo.properties.generated.ExtentProperty).GetConstructor(constructorArgs);
			
			_constructors[FLOW_NAME] = typeof(xslfo.properties.generated.FlowNameProperty).GetConstructor(constructorArgs);
			
			_constructors[FORCE_PAGE_COUNT] = typeof(xslfo.properties.generated.ForcePageCountProperty).GetConstructor(constructorArgs);
			
			_constructors[INITIAL_PAGE_NUMBER] = typeof(xslfo.properties.generated.InitialPageNumberProperty).GetConstructor(constructorArgs);
			
			_constructors[MASTER_NAME] = typeof(xslfo.properties.generated.MasterNameProperty).GetConstructor(constructorArgs);
			
			_constructors[MASTER_REFERENCE] = typeof(xslfo.properties.generated.MasterReferenceProperty).GetConstructor(constructorArgs);
			
			_constructors[MAXIMUM_REPEATS] = typeof(xslfo.properties.generated.MaximumRepeatsProperty).GetConstructor(constructorArgs);
			
			_constructors[MEDIA_USAGE] = typeof(xslfo.properties.generated.MediaUsageProperty).GetConstructor(constructorArgs);
			
			_constructors[ODD_OR_EVEN] = typeof(xslfo.properties.generated.OddOrEvenProperty).GetConstructor(constructorArgs);
			
			_constructors[PAGE_HEIGHT] = typeof(xslfo.properties.generated.PageHeightProperty).GetConstructor(constructorArgs);
			
			_constructors[PAGE_POSITION] = typeof(xslfo.properties.generated.PagePositionProperty).GetConstructor(constructorArgs);
			
			_constructors[PAGE_WIDTH] = typeof(xslfo.properties.generated.PageWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[PRECEDENCE] = typeof(xslfo.properties.generated.PrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[REGION_NAME] = typeof(xslfo.properties.generated.RegionNameProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_AFTER_PRECEDENCE] = typeof(xslfo.properties.generated.BorderAfterPrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_BEFORE_PRECEDENCE] = typeof(xslfo.properties.generated.BorderBeforePrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_COLLAPSE] = typeof(xslfo.properties.generated.BorderCollapseProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_END_PRECEDENCE] = typeof(xslfo.properties.generated.BorderEndPrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_SEPARATION] = typeof(xslfo.properties.generated.BorderSeparationProperty).GetConstructor(constructorArgs);
			
			_constructors[BORDER_START_PRECEDENCE] = typeof(xslfo.properties.generated.BorderStartPrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[CAPTION_SIDE] = typeof(xslfo.properties.generated.CaptionSideProperty).GetConstructor(constructorArgs);
			
			_constructors[COLUMN_NUMBER] = typeof(xslfo.properties.generated.ColumnNumberProperty).GetConstructor(constructorArgs);
			
			_constructors[COLUMN_WIDTH] = typeof(xslfo.properties.generated.ColumnWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[EMPTY_CELLS] = typeof(xslfo.properties.generated.EmptyCellsProperty).GetConstructor(constructorArgs);
			
			_constructors[ENDS_ROW] = typeof(xslfo.properties.generated.EndsRowProperty).GetConstructor(constructorArgs);
			
			_constructors[NUMBER_COLUMNS_REPEATED] = typeof(xslfo.properties.generated.NumberColumnsRepeatedProperty).GetConstructor(constructorArgs);
			
			_constructors[NUMBER_COLUMNS_SPANNED] = typeof(xslfo.properties.generated.NumberColumnsSpannedProperty).GetConstructor(constructorArgs);
			
			_constructors[STARTS_ROW] = typeof(xslfo.properties.generated.StartsRowProperty).GetConstructor(constructorArgs);
			
			_constructors[NUMBER_ROWS_SPANNED] = typeof(xslfo.properties.generated.NumberRowsSpannedProperty).GetConstructor(constructorArgs);
			
			_constructors[TABLE_LAYOUT] = typeof(xslfo.properties.generated.TableLayoutProperty).GetConstructor(constructorArgs);
			
			_constructors[TABLE_OMIT_FOOTER_AT_BREAK] = typeof(xslfo.properties.generated.TableOmitFooterAtBreakProperty).GetConstructor(constructorArgs);
			
			_constructors[TABLE_OMIT_HEADER_AT_BREAK] = typeof(xslfo.properties.generated.TableOmitHeaderAtBreakProperty).GetConstructor(constructorArgs);
			
			_constructors[DIRECTION] = typeof(xslfo.properties.generated.DirectionProperty).GetConstructor(constructorArgs);
			
			_constructors[GLYPH_ORIENTATION_HORIZONTAL] = typeof(xslfo.properties.generated.GlyphOrientationHorizontalProperty).GetConstructor(constructorArgs);
			
			_constructors[GLYPH_ORIENTATION_VERTICAL] = typeof(xslfo.properties.generated.GlyphOrientationVerticalProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_ALTITUDE] = typeof(xslfo.properties.generated.TextAltitudeProperty).GetConstructor(constructorArgs);
			
			_constructors[TEXT_DEPTH] = typeof(xslfo.properties.generated.TextDepthProperty).GetConstructor(constructorArgs);
			
			_constructors[UNICODE_BIDI] = typeof(xslfo.properties.generated.UnicodeBidiProperty).GetConstructor(constructorArgs);
			
			_constructors[WRITING_MODE] = typeof(xslfo.properties.generated.WritingModeProperty).GetConstructor(constructorArgs);
			
			_constructors[CONTENT_TYPE] = typeof(xslfo.properties.generated.ContentTypeProperty).GetConstructor(constructorArgs);
			
			_constructors[ID] = typeof(xslfo.properties.generated.IdProperty).GetConstructor(constructorArgs);
			
			_constructors[INDEX_KEY] = typeof(xslfo.properties.generated.IndexKeyProperty).GetConstructor(constructorArgs);
			
			_constructors[REF_INDEX_KEY] = typeof(xslfo.properties.generated.RefIndexKeyProperty).GetConstructor(constructorArgs);
			
			_constructors[PROVISIONAL_LABEL_SEPARATION] = typeof(xslfo.properties.generated.ProvisionalLabelSeparationProperty).GetConstructor(constructorArgs);
			
			_constructors[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = typeof(xslfo.properties.generated.ProvisionalDistanceBetweenStartsProperty).GetConstructor(constructorArgs);
			
			_constructors[REF_ID] = typeof(xslfo.properties.generated.RefIdProperty).GetConstructor(constructorArgs);
			
			_constructors[SCORE_SPACES] = typeof(xslfo.properties.generated.ScoreSpacesProperty).GetConstructor(constructorArgs);
			
			_constructors[SRC] = typeof(xslfo.properties.generated.SrcProperty).GetConstructor(constructorArgs);
			
			_constructors[VISIBILITY] = typeof(xslfo.properties.generated.VisibilityProperty).GetConstructor(constructorArgs);
			
			_constructors[Z_INDEX] = typeof(xslfo.properties.generated.ZIndexProperty).GetConstructor(constructorArgs);
			
			// The four space component ids that had no flags still receive constructors.
			_constructors[SPACE_MINIMUM] = typeof(xslfo.properties.generated.SpaceMinimumProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_MAXIMUM] = typeof(xslfo.properties.generated.SpaceMaximumProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_OPTIMUM] = typeof(xslfo.properties.generated.SpaceOptimumProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_RETAIN] = typeof(xslfo.properties.generated.SpaceRetainProperty).GetConstructor(constructorArgs);
			
			_constructors[SPACE_PRECEDENCE] = typeof(xslfo.properties.generated.SpacePrecedenceProperty).GetConstructor(constructorArgs);
			
			_constructors[LENGTH_CONDITIONAL_CONDITIONALITY] = typeof(xslfo.properties.generated.LengthConditionalConditionalityProperty).GetConstructor(constructorArgs);
			
			_constructors[INLINE_PROGRESSION_DIRECTION] = typeof(xslfo.properties.generated.InlineProgressionDirectionProperty).GetConstructor(constructorArgs);
			
			_constructors[BLOCK_PROGRESSION_DIRECTION] = typeof(xslfo.properties.generated.BlockProgressionDirectionProperty).GetConstructor(constructorArgs);
			
			// The only lookup that takes its type from the special namespace rather than the
			// generated one.
			_constructors[HYPERLINKNUMBER] = typeof(xslfo.properties.special.HyperlinknumberProperty).GetConstructor(constructorArgs);
			
			_constructors[SUBJECT] = typeof(xslfo.properties.generated.SubjectProperty).GetConstructor(constructorArgs);
			
			_constructors[AUTHOR] = typeof(xslfo.properties.generated.AuthorProperty).GetConstructor(constructorArgs);
			
			_constructors[KEYWORDS] = typeof(xslfo.properties.generated.KeywordsProperty).GetConstructor(constructorArgs);
			
			_constructors[TITLE] = typeof(xslfo.properties.generated.TitleProperty).GetConstructor(constructorArgs);
			
			_constructors[CREATOR] = typeof(xslfo.properties.generated.CreatorProperty).GetConstructor(constructorArgs);
			
			_constructors[PAGE_MODE] = typeof(xslfo.properties.generated.PageModeProperty).GetConstructor(constructorArgs);
			
			_constructors[DPI] = typeof(xslfo.properties.generated.DpiProperty).GetConstructor(constructorArgs);
			
			_constructors[OPEN] = typeof(xslfo.properties.generated.OpenProperty).GetConstructor(constructorArgs);
			
			_constructors[KERN] = typeof(xslfo.properties.generated.KernProperty).GetConstructor(constructorArgs);
			
			_constructors[COUNTER_NAME] = typeof(xslfo.properties.generated.CounterNameProperty).GetConstructor(constructorArgs);
			
			_constructors[COUNTER_POST_INCREMENT] = typeof(xslfo.properties.generated.CounterPostIncrementProperty).GetConstructor(constructorArgs);
			
			_constructors[COUNTER_PRE_INCREMENT] = typeof(xslfo.properties.generated.CounterPreIncrementProperty).GetConstructor(constructorArgs);
			
			_constructors[COUNTER_INITIAL_VALUE] = typeof(xslfo.properties.generated.CounterInitialValueProperty).GetConstructor(constructorArgs);
			
			// Constructor assignment jumps from COUNTER_INITIAL_VALUE (274) to RANGE_MINIMUM
			// (286). Slots 275 to 285 receive none in this block.
			_constructors[RANGE_MINIMUM] = typeof(xslfo.properties.generated.RangeMinimumProperty).GetConstructor(constructorArgs);
			
			_constructors[RANGE_MAXIMUM] = typeof(xslfo.properties.generated.RangeMaximumProperty).GetConstructor(constructorArgs);
			
			_constructors[RANGE_OPTIMUM] = typeof(xslfo.properties.generated.RangeOptimumProperty).GetConstructor(constructorArgs);
			
			_constructors[BSEP_BLOCK_PROGRESSION_DIRECTION] = typeof(xslfo.properties.generated.BsepBlockProgressionDirectionProperty).GetConstructor(constructorArgs);
			
			_constructors[BSEP_INLINE_PROGRESSION_DIRECTION] = typeof(xslfo.properties.generated.BsepInlineProgressionDirectionProperty).GetConstructor(constructorArgs);
			
			// The overflow-warning id's type name keeps the hyphenated prefix in camel case,
			// unlike the underscore-joined names used for the colon-prefixed ids below.
			_constructors[WARNING_ON_OVERFLOW] = typeof(xslfo.properties.generated.IbexWarningOnOverflowProperty).GetConstructor(constructorArgs);
			
			// For the colon-prefixed ids, the type names replace the colon with an underscore.
			_constructors[BLEED_TOP_WIDTH] = typeof(xslfo.properties.generated.Ibex_bleedTopWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BLEED_LEFT_WIDTH] = typeof(xslfo.properties.generated.Ibex_bleedLeftWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BLEED_BOTTOM_WIDTH] = typeof(xslfo.properties.generated.Ibex_bleedBottomWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[BLEED_RIGHT_WIDTH] = typeof(xslfo.properties.generated.Ibex_bleedRightWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[TRIM_TOP_WIDTH] = typeof(xslfo.properties.generated.Ibex_trimTopWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[TRIM_LEFT_WIDTH] = typeof(xslfo.properties.generated.Ibex_trimLeftWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[TRIM_BOTTOM_WIDTH] = typeof(xslfo.properties.generated.Ibex_trimBottomWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[TRIM_RIGHT_WIDTH] = typeof(xslfo.properties.generated.Ibex_trimRightWidthProperty).GetConstructor(constructorArgs);
			
			_constructors[OVERPRINT_STROKING] = typeof(xslfo.properties.generated.Ibex_overprintStrokingProperty).GetConstructor(constructorArgs);
			
			_constructors[OVERPRINT_NONSTROKING] = typeof(xslfo.properties.generated.Ibex_overprintNonstrokingProperty).GetConstructor(constructorArgs);
			
			// The last lookup, for id 304. Once this line succeeds, every lookup in the block has
			// run.
			_constructors[OVERPRINT_MODE] = typeof(xslfo.properties.generated.Ibex_overprintModeProperty).GetConstructor(constructorArgs);
			}
			
			catch (System.Exception) 
			{
				// Skip it
			}
			
		}
		
		#endregion Constructors
		
		#region Methods
		
		
		/// <summary>
		/// Called once per listed id by populateSharedProperties. Each subclass decides which ids
		/// get an instance. Returning null is allowed: the caller stores the null and skips the
		/// read-only step. The object returned becomes the single instance kept in
		/// _sharedProperties for that id.
		/// </summary>
		public abstract Property makeSingleSharedInstance(int id);

		/// <summary>
		/// Runs the same three steps for each id in a fixed list: ask the subclass, store the
		/// result, and set it read-only if it is non-null. It does not consult shared, so ids whose
		/// shared flag is false are requested too. Ids not in the list, such as hyperlinknumber and
		/// 275 to 285, keep their current slot value. There is no try, so an exception from the
		/// subclass stops the walk and leaves later slots untouched. A second call replaces each
		/// listed slot with whatever the subclass returns then.
		/// </summary>
		public void populateSharedProperties()
		{
			// The result is stored before the null check, so a null from the subclass overwrites
			// any instance that an earlier call left in this slot.
			_sharedProperties[SOURCE_DOCUMENT] = makeSingleSharedInstance(SOURCE_DOCUMENT);
			if (_sharedProperties[SOURCE_DOCUMENT] != null)
			{
				_sharedProperties[SOURCE_DOCUMENT].setReadOnly(true);
			}
			
			_sharedProperties[ROLE] = makeSingleSharedInstance(ROLE);
			if (_sharedProperties[ROLE] != null)
			{
				_sharedProperties[ROLE].setReadOnly(true);
			}
			
			_sharedProperties[ABSOLUTE_POSITION] = makeSingleSharedInstance(ABSOLUTE_POSITION);
			if (_sharedProperties[ABSOLUTE_POSITION] != null)
			{
				_sharedProperties[ABSOLUTE_POSITION].setReadOnly(true);
			}
			
			_sharedProperties[TOP] = makeSingleSharedInstance(TOP);
			if (_sharedProperties[TOP] != null)
			{
				_sharedProperties[TOP].setReadOnly(true);
			}
			
			_sharedProperties[RIGHT] = makeSingleSharedInstance(RIGHT);
			if (_sharedProperties[RIGHT] != null)
			{
				_sharedProperties[RIGHT].setReadOnly(true);
			}
			
			_sharedProperties[BOTTOM] = makeSingleSharedInstance(BOTTOM);
			if (_sharedProperties[BOTTOM] != null)
			{
				_sharedProperties[BOTTOM].setReadOnly(true);
			}
			
			_sharedProperties[LEFT] = makeSingleSharedInstance(LEFT);
			if (_sharedProperties[LEFT] != null)
			{
				_sharedProperties[LEFT].setReadOnly(true);
			}
			
			// Azimuth has no shared flag in the constructor, yet it is requested here. Whether it
			// gets an instance depends only on the subclass.
			_sharedProperties[AZIMUTH] = makeSingleSharedInstance(AZIMUTH);
			if (_sharedProperties[AZIMUTH] != null)
			{
				_sharedProperties[AZIMUTH].setReadOnly(true);
			}
			
			_sharedProperties[CUE_AFTER] = makeSingleSharedInstance(CUE_AFTER);
			if (_sharedProperties[CUE_AFTER] != null)
			{
				_sharedProperties[CUE_AFTER].setReadOnly(true);
			}
			
			_sharedProperties[CUE_BEFORE] = makeSingleSharedInstance(CUE_BEFORE);
			if (_sharedProperties[CUE_BEFORE] != null)
			{
				_sharedProperties[CUE_BEFORE].setReadOnly(true);
			}
			
			_sharedProperties[ELEVATION] = makeSingleSharedInstance(ELEVATION);
			if (_sharedProperties[ELEVATION] != null)
			{
				_sharedProperties[ELEVATION].setReadOnly(true);
			}
			
			_sharedProperties[PAUSE_AFTER] = makeSingleSharedInstance(PAUSE_AFTER);
			if (_sharedProperties[PAUSE_AFTER] != null)
			{
				_sharedProperties[PAUSE_AFTER].setReadOnly(true);
			}
			
			_sharedProperties[PAUSE_BEFORE] = makeSingleSharedInstance(PAUSE_BEFORE);
			if (_sharedProperties[PAUSE_BEFORE] != null)
			{
				_sharedProperties[PAUSE_BEFORE].setReadOnly(true);
			}
			
			_sharedProperties[PITCH] = makeSingleSharedInstance(PITCH);
			if (_sharedProperties[PITCH] != null)
			{
				_sharedProperties[PITCH].setReadOnly(true);
			}
			
			_sharedProperties[PITCH_RANGE] = makeSingleSharedInstance(PITCH_RANGE);
			if (_sharedProperties[PITCH_RANGE] != null)
			{
				_sharedProperties[PITCH_RANGE].setReadOnly(true);
			}
			
			_sharedProperties[PLAY_DURING] = makeSingleSharedInstance(PLAY_DURING);
			if (_sharedProperties[PLAY_DURING] != null)
			{
				_sharedProperties[PLAY_DURING].setReadOnly(true);
			}
			
			_sharedProperties[RICHNESS] = makeSingleSharedInstance(RICHNESS);
			if (_sharedProperties[RICHNESS] != null)
			{
				_sharedProperties[RICHNESS].setReadOnly(true);
			}
			
			_sharedProperties[SPEAK] = makeSingleSharedInstance(SPEAK);
			if (_sharedProperties[SPEAK] != null)
			{
				_sharedProperties[SPEAK].setReadOnly(true);
			}
			
			_sharedProperties[SPEAK_HEADER] = makeSingleSharedInstance(SPEAK_HEADER);
			if (_sharedProperties[SPEAK_HEADER] != null)
			{
				_sharedProperties[SPEAK_HEADER].setReadOnly(true);
			}
			
			_sharedProperties[SPEAK_NUMERAL] = makeSingleSharedInstance(SPEAK_NUMERAL);
			if (_sharedProperties[SPEAK_NUMERAL] != null)
			{
				_sharedProperties[SPEAK_NUMERAL].setReadOnly(true);
			}
			
			_sharedProperties[SPEAK_PUNCTUATION] = makeSingleSharedInstance(SPEAK_PUNCTUATION);
			if (_sharedProperties[SPEAK_PUNCTUATION] != null)
			{
				_sharedProperties[SPEAK_PUNCTUATION].setReadOnly(true);
			}
			
			_sharedProperties[SPEAK_RATE] = makeSingleSharedInstance(SPEAK_RATE);
			if (_sharedProperties[SPEAK_RATE] != null)
			{
				_sharedProperties[SPEAK_RATE].setReadOnly(true);
			}
			
			_sharedProperties[STRESS] = makeSingleSharedInstance(STRESS);
			if (_sharedProperties[STRESS] != null)
			{
				_sharedProperties[STRESS].setReadOnly(true);
			}
			
			_sharedProperties[VOICE_FAMILY] = makeSingleSharedInstance(VOICE_FAMILY);
			if (_sharedProperties[VOICE_FAMILY] != null)
			{
				_sharedProperties[VOICE_FAMILY].setReadOnly(true);
			}
			
			_sharedProperties[VOLUME] = makeSingleSharedInstance(VOLUME);
			if (_sharedProperties[VOLUME] != null)
			{
				_sharedProperties[VOLUME].setReadOnly(true);
			}
			
			// The background ids, all flagged shared, are requested in id order, just as every
			// other id here is.
			_sharedProperties[BACKGROUND_ATTACHMENT] = makeSingleSharedInstance(BACKGROUND_ATTACHMENT);
			if (_sharedProperties[BACKGROUND_ATTACHMENT] != null)
			{
				_sharedProperties[BACKGROUND_ATTACHMENT].setReadOnly(true);
			}
			
			_sharedProperties[BACKGROUND_COLOR] = makeSingleSharedInstance(BACKGROUND_COLOR);
			if (_sharedProperties[BACKGROUND_COLOR] != null)
			{
				_sharedProperties[BACKGROUND_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BACKGROUND_IMAGE] = makeSingleSharedInstance(BACKGROUND_IMAGE);
			if (_sharedProperties[BACKGROUND_IMAGE] != null)
			{
				_sharedProperties[BACKGROUND_IMAGE].setReadOnly(true);
			}
			
			_sharedProperties[BACKGROUND_REPEAT] = makeSingleSharedInstance(BACKGROUND_REPEAT);
			if (_sharedProperties[BACKGROUND_REPEAT] != null)
			{
				_sharedProperties[BACKGROUND_REPEAT].setReadOnly(true);
			}
			
			_sharedProperties[BACKGROUND_POSITION_HORIZONTAL] = makeSingleSharedInstance(BACKGROUND_POSITION_HORIZONTAL);
			if (_sharedProperties[BACKGROUND_POSITION_HORIZONTAL] != null)
			{
				_sharedProperties[BACKGROUND_POSITION_HORIZONTAL].setReadOnly(true);
			}
			
			_sharedProperties[BACKGROUND_POSITION_VERTICAL] = makeSingleSharedInstance(BACKGROUND_POSITION_VERTICAL);
			if (_sharedProperties[BACKGROUND_POSITION_VERTICAL] != null)
			{
				_sharedProperties[BACKGROUND_POSITION_VERTICAL].setReadOnly(true);
			}
			
			// The relative border ids each get their own shared slot, separate from the absolute
			// top, bottom, left and right slots they map to.
			_sharedProperties[BORDER_BEFORE_COLOR] = makeSingleSharedInstance(BORDER_BEFORE_COLOR);
			if (_sharedProperties[BORDER_BEFORE_COLOR] != null)
			{
				_sharedProperties[BORDER_BEFORE_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BEFORE_STYLE] = makeSingleSharedInstance(BORDER_BEFORE_STYLE);
			if (_sharedProperties[BORDER_BEFORE_STYLE] != null)
			{
				_sharedProperties[BORDER_BEFORE_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BEFORE_WIDTH] = makeSingleSharedInstance(BORDER_BEFORE_WIDTH);
			if (_sharedProperties[BORDER_BEFORE_WIDTH] != null)
			{
				_sharedProperties[BORDER_BEFORE_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_AFTER_COLOR] = makeSingleSharedInstance(BORDER_AFTER_COLOR);
			if (_sharedProperties[BORDER_AFTER_COLOR] != null)
			{
				_sharedProperties[BORDER_AFTER_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_AFTER_STYLE] = makeSingleSharedInstance(BORDER_AFTER_STYLE);
			if (_sharedProperties[BORDER_AFTER_STYLE] != null)
			{
				_sharedProperties[BORDER_AFTER_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_AFTER_WIDTH] = makeSingleSharedInstance(BORDER_AFTER_WIDTH);
			if (_sharedProperties[BORDER_AFTER_WIDTH] != null)
			{
				_sharedProperties[BORDER_AFTER_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_START_COLOR] = makeSingleSharedInstance(BORDER_START_COLOR);
			if (_sharedProperties[BORDER_START_COLOR] != null)
			{
				_sharedProperties[BORDER_START_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_START_STYLE] = makeSingleSharedInstance(BORDER_START_STYLE);
			if (_sharedProperties[BORDER_START_STYLE] != null)
			{
				_sharedProperties[BORDER_START_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_START_WIDTH] = makeSingleSharedInstance(BORDER_START_WIDTH);
			if (_sharedProperties[BORDER_START_WIDTH] != null)
			{
				_sharedProperties[BORDER_START_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_END_COLOR] = makeSingleSharedInstance(BORDER_END_COLOR);
			if (_sharedProperties[BORDER_END_COLOR] != null)
			{
				_sharedProperties[BORDER_END_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_END_STYLE] = makeSingleSharedInstance(BORDER_END_STYLE);
			if (_sharedProperties[BORDER_END_STYLE] != null)
			{
				_sharedProperties[BORDER_END_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_END_WIDTH] = makeSingleSharedInstance(BORDER_END_WIDTH);
			if (_sharedProperties[BORDER_END_WIDTH] != null)
			{
				_sharedProperties[BORDER_END_WIDTH].setReadOnly(true);
			}
			
			// Requests resume in order with the absolute border ids (44 to 55), whether or not
			// their shared flag is set. The absolute color ids, for example, have shared left
			// false.
			_sharedProperties[BORDER_TOP_COLOR] = makeSingleSharedInstance(BORDER_TOP_COLOR);
			if (_sharedProperties[BORDER_TOP_COLOR] != null)
			{
				_sharedProperties[BORDER_TOP_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_TOP_STYLE] = makeSingleSharedInstance(BORDER_TOP_STYLE);
			if (_sharedProperties[BORDER_TOP_STYLE] != null)
			{
				_sharedProperties[BORDER_TOP_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_TOP_WIDTH] = makeSingleSharedInstance(BORDER_TOP_WIDTH);
			if (_sharedProperties[BORDER_TOP_WIDTH] != null)
			{
				_sharedProperties[BORDER_TOP_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BOTTOM_COLOR] = makeSingleSharedInstance(BORDER_BOTTOM_COLOR);
			if (_sharedProperties[BORDER_BOTTOM_COLOR] != null)
			{
				_sharedProperties[BORDER_BOTTOM_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BOTTOM_STYLE] = makeSingleSharedInstance(BORDER_BOTTOM_STYLE);
			if (_sharedProperties[BORDER_BOTTOM_STYLE] != null)
			{
				_sharedProperties[BORDER_BOTTOM_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BOTTOM_WIDTH] = makeSingleSharedInstance(BORDER_BOTTOM_WIDTH);
			if (_sharedProperties[BORDER_BOTTOM_WIDTH] != null)
			{
				_sharedProperties[BORDER_BOTTOM_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_LEFT_COLOR] = makeSingleSharedInstance(BORDER_LEFT_COLOR);
			if (_sharedProperties[BORDER_LEFT_COLOR] != null)
			{
				_sharedProperties[BORDER_LEFT_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_LEFT_STYLE] = makeSingleSharedInstance(BORDER_LEFT_STYLE);
			if (_sharedProperties[BORDER_LEFT_STYLE] != null)
			{
				_sharedProperties[BORDER_LEFT_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_LEFT_WIDTH] = makeSingleSharedInstance(BORDER_LEFT_WIDTH);
			if (_sharedProperties[BORDER_LEFT_WIDTH] != null)
			{
				_sharedProperties[BORDER_LEFT_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_RIGHT_COLOR] = makeSingleSharedInstance(BORDER_RIGHT_COLOR);
			if (_sharedProperties[BORDER_RIGHT_COLOR] != null)
			{
				_sharedProperties[BORDER_RIGHT_COLOR].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_RIGHT_STYLE] = makeSingleSharedInstance(BORDER_RIGHT_STYLE);
			if (_sharedProperties[BORDER_RIGHT_STYLE] != null)
			{
				_sharedProperties[BORDER_RIGHT_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_RIGHT_WIDTH] = makeSingleSharedInstance(BORDER_RIGHT_WIDTH);
			if (_sharedProperties[BORDER_RIGHT_WIDTH] != null)
			{
				_sharedProperties[BORDER_RIGHT_WIDTH].setReadOnly(true);
			}
			
			// The relative padding ids come before the absolute ones here, matching their order in
			// the constant list.
			_sharedProperties[PADDING_BEFORE] = makeSingleSharedInstance(PADDING_BEFORE);
			if (_sharedProperties[PADDING_BEFORE] != null)
			{
				_sharedProperties[PADDING_BEFORE].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_AFTER] = makeSingleSharedInstance(PADDING_AFTER);
			if (_sharedProperties[PADDING_AFTER] != null)
			{
				_sharedProperties[PADDING_AFTER].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_START] = makeSingleSharedInstance(PADDING_START);
			if (_sharedProperties[PADDING_START] != null)
			{
				_sharedProperties[PADDING_START].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_END] = makeSingleSharedInstance(PADDING_END);
			if (_sharedProperties[PADDING_END] != null)
			{
				_sharedProperties[PADDING_END].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_TOP] = makeSingleSharedInstance(PADDING_TOP);
			if (_sharedProperties[PADDING_TOP] != null)
			{
				_sharedProperties[PADDING_TOP].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_BOTTOM] = makeSingleSharedInstance(PADDING_BOTTOM);
			if (_sharedProperties[PADDING_BOTTOM] != null)
			{
				_sharedProperties[PADDING_BOTTOM].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_LEFT] = makeSingleSharedInstance(PADDING_LEFT);
			if (_sharedProperties[PADDING_LEFT] != null)
			{
				_sharedProperties[PADDING_LEFT].setReadOnly(true);
			}
			
			_sharedProperties[PADDING_RIGHT] = makeSingleSharedInstance(PADDING_RIGHT);
			if (_sharedProperties[PADDING_RIGHT] != null)
			{
				_sharedProperties[PADDING_RIGHT].setReadOnly(true);
			}
			
			// font-family is one of the ids flagged both shared and cached.
			// populateSharedProperties treats it no differently from the others.
			_sharedProperties[FONT_FAMILY] = makeSingleSharedInstance(FONT_FAMILY);
			if (_sharedProperties[FONT_FAMILY] != null)
			{
				_sharedProperties[FONT_FAMILY].setReadOnly(true);
			}
			
			_sharedProperties[FONT_SELECTION_STRATEGY] = makeSingleSharedInstance(FONT_SELECTION_STRATEGY);
			if (_sharedProperties[FONT_SELECTION_STRATEGY] != null)
			{
				_sharedProperties[FONT_SELECTION_STRATEGY].setReadOnly(true);
			}
			
			// font-size is not flagged shared, but it is still requested here, so it gets an
			// instance whenever the subclass returns one.
			_sharedProperties[FONT_SIZE] = makeSingleSharedInstance(FONT_SIZE);
			if (_sharedProperties[FONT_SIZE] != null)
			{
				_sharedProperties[FONT_SIZE].setReadOnly(true);
			}
			
			_sharedProperties[FONT_STRETCH] = makeSingleSharedInstance(FONT_STRETCH);
			if (_sharedProperties[FONT_STRETCH] != null)
			{
				_sharedProperties[FONT_STRETCH].setReadOnly(true);
			}
			
			_sharedProperties[FONT_SIZE_ADJUST] = makeSingleSharedInstance(FONT_SIZE_ADJUST);
			if (_sharedProperties[FONT_SIZE_ADJUST] != null)
			{
				_sharedProperties[FONT_SIZE_ADJUST].setReadOnly(true);
			}
			
			_sharedProperties[FONT_STYLE] = makeSingleSharedInstance(FONT_STYLE);
			if (_sharedProperties[FONT_STYLE] != null)
			{
				_sharedProperties[FONT_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[FONT_VARIANT] = makeSingleSharedInstance(FONT_VARIANT);
			if (_sharedProperties[FONT_VARIANT] != null)
			{
				_sharedProperties[FONT_VARIANT].setReadOnly(true);
			}
			
			_sharedProperties[FONT_WEIGHT] = makeSingleSharedInstance(FONT_WEIGHT);
			if (_sharedProperties[FONT_WEIGHT] != null)
			{
				_sharedProperties[FONT_WEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[COUNTRY] = makeSingleSharedInstance(COUNTRY);
			if (_sharedProperties[COUNTRY] != null)
			{
				_sharedProperties[COUNTRY].setReadOnly(true);
			}
			
			_sharedProperties[LANGUAGE] = makeSingleSharedInstance(LANGUAGE);
			if (_sharedProperties[LANGUAGE] != null)
			{
				_sharedProperties[LANGUAGE].setReadOnly(true);
			}
			
			_sharedProperties[SCRIPT] = makeSingleSharedInstance(SCRIPT);
			if (_sharedProperties[SCRIPT] != null)
			{
				_sharedProperties[SCRIPT].setReadOnly(true);
			}
			
			// hyphenate has no flags. Its slot is filled only if the subclass returns an instance
			// for it.
			_sharedProperties[HYPHENATE] = makeSingleSharedInstance(HYPHENATE);
			if (_sharedProperties[HYPHENATE] != null)
			{
				_sharedProperties[HYPHENATE].setReadOnly(true);
			}
			
			_sharedProperties[HYPHENATION_CHARACTER] = makeSingleSharedInstance(HYPHENATION_CHARACTER);
			if (_sharedProperties[HYPHENATION_CHARACTER] != null)
			{
				_sharedProperties[HYPHENATION_CHARACTER].setReadOnly(true);
			}
			
			_sharedProperties[HYPHENATION_PUSH_CHARACTER_COUNT] = makeSingleSharedInstance(HYPHENATION_PUSH_CHARACTER_COUNT);
			if (_sharedProperties[HYPHENATION_PUSH_CHARACTER_COUNT] != null)
			{
				_sharedProperties[HYPHENATION_PUSH_CHARACTER_COUNT].setReadOnly(true);
			}
			
			_sharedProperties[HYPHENATION_REMAIN_CHARACTER_COUNT] = makeSingleSharedInstance(HYPHENATION_REMAIN_CHARACTER_COUNT);
			if (_sharedProperties[HYPHENATION_REMAIN_CHARACTER_COUNT] != null)
			{
				_sharedProperties[HYPHENATION_REMAIN_CHARACTER_COUNT].setReadOnly(true);
			}
			
			_sharedProperties[HYPHENATION_LADDER_COUNT] = makeSingleSharedInstance(HYPHENATION_LADDER_COUNT);
			if (_sharedProperties[HYPHENATION_LADDER_COUNT] != null)
			{
				_sharedProperties[HYPHENATION_LADDER_COUNT].setReadOnly(true);
			}
			
			_sharedProperties[MARGIN_TOP] = makeSingleSharedInstance(MARGIN_TOP);
			if (_sharedProperties[MARGIN_TOP] != null)
			{
				_sharedProperties[MARGIN_TOP].setReadOnly(true);
			}
			
			_sharedProperties[MARGIN_BOTTOM] = makeSingleSharedInstance(MARGIN_BOTTOM);
			if (_sharedProperties[MARGIN_BOTTOM] != null)
			{
				_sharedProperties[MARGIN_BOTTOM].setReadOnly(true);
			}
			
			_sharedProperties[MARGIN_LEFT] = makeSingleSharedInstance(MARGIN_LEFT);
			if (_sharedProperties[MARGIN_LEFT] != null)
			{
				_sharedProperties[MARGIN_LEFT].setReadOnly(true);
			}
			
			_sharedProperties[MARGIN_RIGHT] = makeSingleSharedInstance(MARGIN_RIGHT);
			if (_sharedProperties[MARGIN_RIGHT] != null)
			{
				_sharedProperties[MARGIN_RIGHT].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_BEFORE] = makeSingleSharedInstance(SPACE_BEFORE);
			if (_sharedProperties[SPACE_BEFORE] != null)
			{
				_sharedProperties[SPACE_BEFORE].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_AFTER] = makeSingleSharedInstance(SPACE_AFTER);
			if (_sharedProperties[SPACE_AFTER] != null)
			{
				_sharedProperties[SPACE_AFTER].setReadOnly(true);
			}
			
			_sharedProperties[START_INDENT] = makeSingleSharedInstance(START_INDENT);
			if (_sharedProperties[START_INDENT] != null)
			{
				_sharedProperties[START_INDENT].setReadOnly(true);
			}
			
			_sharedProperties[END_INDENT] = makeSingleSharedInstance(END_INDENT);
			if (_sharedProperties[END_INDENT] != null)
			{
				_sharedProperties[END_INDENT].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_END] = makeSingleSharedInstance(SPACE_END);
			if (_sharedProperties[SPACE_END] != null)
			{
				_sharedProperties[SPACE_END].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_START] = makeSingleSharedInstance(SPACE_START);
			if (_sharedProperties[SPACE_START] != null)
			{
				_sharedProperties[SPACE_START].setReadOnly(true);
			}
			
			_sharedProperties[RELATIVE_POSITION] = makeSingleSharedInstance(RELATIVE_POSITION);
			if (_sharedProperties[RELATIVE_POSITION] != null)
			{
				_sharedProperties[RELATIVE_POSITION].setReadOnly(true);
			}
			
			_sharedProperties[ALIGNMENT_ADJUST] = makeSingleSharedInstance(ALIGNMENT_ADJUST);
			if (_sharedProperties[ALIGNMENT_ADJUST] != null)
			{
				_sharedProperties[ALIGNMENT_ADJUST].setReadOnly(true);
			}
			
			_sharedProperties[ALIGNMENT_BASELINE] = makeSingleSharedInstance(ALIGNMENT_BASELINE);
			if (_sharedProperties[ALIGNMENT_BASELINE] != null)
			{
				_sharedProperties[ALIGNMENT_BASELINE].setReadOnly(true);
			}
			
			// baseline-shift is inherited and shared without allowsInherit. Those flags play no
			// part in this request.
			_sharedProperties[BASELINE_SHIFT] = makeSingleSharedInstance(BASELINE_SHIFT);
			if (_sharedProperties[BASELINE_SHIFT] != null)
			{
				_sharedProperties[BASELINE_SHIFT].setReadOnly(true);
			}
			
			_sharedProperties[DISPLAY_ALIGN] = makeSingleSharedInstance(DISPLAY_ALIGN);
			if (_sharedProperties[DISPLAY_ALIGN] != null)
			{
				_sharedProperties[DISPLAY_ALIGN].setReadOnly(true);
			}
			
			_sharedProperties[DOMINANT_BASELINE] = makeSingleSharedInstance(DOMINANT_BASELINE);
			if (_sharedProperties[DOMINANT_BASELINE] != null)
			{
				_sharedProperties[DOMINANT_BASELINE].setReadOnly(true);
			}
			
			_sharedProperties[RELATIVE_ALIGN] = makeSingleSharedInstance(RELATIVE_ALIGN);
			if (_sharedProperties[RELATIVE_ALIGN] != null)
			{
				_sharedProperties[RELATIVE_ALIGN].setReadOnly(true);
			}
			
			// block-progression-dimension, a relative id that is not shared, is requested like the
			// rest.
			_sharedProperties[BLOCK_PROGRESSION_DIMENSION] = makeSingleSharedInstance(BLOCK_PROGRESSION_DIMENSION);
			if (_sharedProperties[BLOCK_PROGRESSION_DIMENSION] != null)
			{
				_sharedProperties[BLOCK_PROGRESSION_DIMENSION].setReadOnly(true);
			}
			
			_sharedProperties[CONTENT_HEIGHT] = makeSingleSharedInstance(CONTENT_HEIGHT);
			if (_sharedProperties[CONTENT_HEIGHT] != null)
			{
				_sharedProperties[CONTENT_HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[CONTENT_WIDTH] = makeSingleSharedInstance(CONTENT_WIDTH);
			if (_sharedProperties[CONTENT_WIDTH] != null)
			{
				_sharedProperties[CONTENT_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[HEIGHT] = makeSingleSharedInstance(HEIGHT);
			if (_sharedProperties[HEIGHT] != null)
			{
				_sharedProperties[HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[INLINE_PROGRESSION_DIMENSION] = makeSingleSharedInstance(INLINE_PROGRESSION_DIMENSION);
			if (_sharedProperties[INLINE_PROGRESSION_DIMENSION] != null)
			{
				_sharedProperties[INLINE_PROGRESSION_DIMENSION].setReadOnly(true);
			}
			
			_sharedProperties[MAX_HEIGHT] = makeSingleSharedInstance(MAX_HEIGHT);
			if (_sharedProperties[MAX_HEIGHT] != null)
			{
				_sharedProperties[MAX_HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[MAX_WIDTH] = makeSingleSharedInstance(MAX_WIDTH);
			if (_sharedProperties[MAX_WIDTH] != null)
			{
				_sharedProperties[MAX_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[MIN_HEIGHT] = makeSingleSharedInstance(MIN_HEIGHT);
			if (_sharedProperties[MIN_HEIGHT] != null)
			{
				_sharedProperties[MIN_HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[MIN_WIDTH] = makeSingleSharedInstance(MIN_WIDTH);
			if (_sharedProperties[MIN_WIDTH] != null)
			{
				_sharedProperties[MIN_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[SCALING] = makeSingleSharedInstance(SCALING);
			if (_sharedProperties[SCALING] != null)
			{
				_sharedProperties[SCALING].setReadOnly(true);
			}
			
			_sharedProperties[SCALING_METHOD] = makeSingleSharedInstance(SCALING_METHOD);
			if (_sharedProperties[SCALING_METHOD] != null)
			{
				_sharedProperties[SCALING_METHOD].setReadOnly(true);
			}
			
			_sharedProperties[WIDTH] = makeSingleSharedInstance(WIDTH);
			if (_sharedProperties[WIDTH] != null)
			{
				_sharedProperties[WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[HYPHENATION_KEEP] = makeSingleSharedInstance(HYPHENATION_KEEP);
			if (_sharedProperties[HYPHENATION_KEEP] != null)
			{
				_sharedProperties[HYPHENATION_KEEP].setReadOnly(true);
			}
			
			_sharedProperties[LAST_LINE_END_INDENT] = makeSingleSharedInstance(LAST_LINE_END_INDENT);
			if (_sharedProperties[LAST_LINE_END_INDENT] != null)
			{
				_sharedProperties[LAST_LINE_END_INDENT].setReadOnly(true);
			}
			
			_sharedProperties[LINE_HEIGHT] = makeSingleSharedInstance(LINE_HEIGHT);
			if (_sharedProperties[LINE_HEIGHT] != null)
			{
				_sharedProperties[LINE_HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[LINE_HEIGHT_SHIFT_ADJUSTMENT] = makeSingleSharedInstance(LINE_HEIGHT_SHIFT_ADJUSTMENT);
			if (_sharedProperties[LINE_HEIGHT_SHIFT_ADJUSTMENT] != null)
			{
				_sharedProperties[LINE_HEIGHT_SHIFT_ADJUSTMENT].setReadOnly(true);
			}
			
			_sharedProperties[LINE_STACKING_STRATEGY] = makeSingleSharedInstance(LINE_STACKING_STRATEGY);
			if (_sharedProperties[LINE_STACKING_STRATEGY] != null)
			{
				_sharedProperties[LINE_STACKING_STRATEGY].setReadOnly(true);
			}
			
			_sharedProperties[LINEFEED_TREATMENT] = makeSingleSharedInstance(LINEFEED_TREATMENT);
			if (_sharedProperties[LINEFEED_TREATMENT] != null)
			{
				_sharedProperties[LINEFEED_TREATMENT].setReadOnly(true);
			}
			
			_sharedProperties[WHITE_SPACE_TREATMENT] = makeSingleSharedInstance(WHITE_SPACE_TREATMENT);
			if (_sharedProperties[WHITE_SPACE_TREATMENT] != null)
			{
				_sharedProperties[WHITE_SPACE_TREATMENT].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_ALIGN] = makeSingleSharedInstance(TEXT_ALIGN);
			if (_sharedProperties[TEXT_ALIGN] != null)
			{
				_sharedProperties[TEXT_ALIGN].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_ALIGN_LAST] = makeSingleSharedInstance(TEXT_ALIGN_LAST);
			if (_sharedProperties[TEXT_ALIGN_LAST] != null)
			{
				_sharedProperties[TEXT_ALIGN_LAST].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_INDENT] = makeSingleSharedInstance(TEXT_INDENT);
			if (_sharedProperties[TEXT_INDENT] != null)
			{
				_sharedProperties[TEXT_INDENT].setReadOnly(true);
			}
			
			_sharedProperties[WHITE_SPACE_COLLAPSE] = makeSingleSharedInstance(WHITE_SPACE_COLLAPSE);
			if (_sharedProperties[WHITE_SPACE_COLLAPSE] != null)
			{
				_sharedProperties[WHITE_SPACE_COLLAPSE].setReadOnly(true);
			}
			
			_sharedProperties[WRAP_OPTION] = makeSingleSharedInstance(WRAP_OPTION);
			if (_sharedProperties[WRAP_OPTION] != null)
			{
				_sharedProperties[WRAP_OPTION].setReadOnly(true);
			}
			
			// character has no flags at all but is still offered a shared slot.
			_sharedProperties[CHARACTER] = makeSingleSharedInstance(CHARACTER);
			if (_sharedProperties[CHARACTER] != null)
			{
				_sharedProperties[CHARACTER].setReadOnly(true);
			}
			
			_sharedProperties[LETTER_SPACING] = makeSingleSharedInstance(LETTER_SPACING);
			if (_sharedProperties[LETTER_SPACING] != null)
			{
				_sharedProperties[LETTER_SPACING].setReadOnly(true);
			}
			
			_sharedProperties[SUPPRESS_AT_LINE_BREAK] = makeSingleSharedInstance(SUPPRESS_AT_LINE_BREAK);
			if (_sharedProperties[SUPPRESS_AT_LINE_BREAK] != null)
			{
				_sharedProperties[SUPPRESS_AT_LINE_BREAK].setReadOnly(true);
			}
			
			// Each decoration part is requested separately, matching its separate id.
			_sharedProperties[TEXT_DECORATION_UNDERLINE] = makeSingleSharedInstance(TEXT_DECORATION_UNDERLINE);
			if (_sharedProperties[TEXT_DECORATION_UNDERLINE] != null)
			{
				_sharedProperties[TEXT_DECORATION_UNDERLINE].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_DECORATION_OVERLINE] = makeSingleSharedInstance(TEXT_DECORATION_OVERLINE);
			if (_sharedProperties[TEXT_DECORATION_OVERLINE] != null)
			{
				_sharedProperties[TEXT_DECORATION_OVERLINE].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_DECORATION_LINE_THROUGH] = makeSingleSharedInstance(TEXT_DECORATION_LINE_THROUGH);
			if (_sharedProperties[TEXT_DECORATION_LINE_THROUGH] != null)
			{
				_sharedProperties[TEXT_DECORATION_LINE_THROUGH].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_SHADOW] = makeSingleSharedInstance(TEXT_SHADOW);
			if (_sharedProperties[TEXT_SHADOW] != null)
			{
				_sharedProperties[TEXT_SHADOW].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_TRANSFORM] = makeSingleSharedInstance(TEXT_TRANSFORM);
			if (_sharedProperties[TEXT_TRANSFORM] != null)
			{
				_sharedProperties[TEXT_TRANSFORM].setReadOnly(true);
			}
			
			_sharedProperties[TREAT_AS_WORD_SPACE] = makeSingleSharedInstance(TREAT_AS_WORD_SPACE);
			if (_sharedProperties[TREAT_AS_WORD_SPACE] != null)
			{
				_sharedProperties[TREAT_AS_WORD_SPACE].setReadOnly(true);
			}
			
			_sharedProperties[WORD_SPACING] = makeSingleSharedInstance(WORD_SPACING);
			if (_sharedProperties[WORD_SPACING] != null)
			{
				_sharedProperties[WORD_SPACING].setReadOnly(true);
			}
			
			// color is inherited but not shared. Its slot depends only on what the subclass
			// returns.
			_sharedProperties[COLOR] = makeSingleSharedInstance(COLOR);
			if (_sharedProperties[COLOR] != null)
			{
				_sharedProperties[COLOR].setReadOnly(true);
			}
			
			_sharedProperties[COLOR_PROFILE_NAME] = makeSingleSharedInstance(COLOR_PROFILE_NAME);
			if (_sharedProperties[COLOR_PROFILE_NAME] != null)
			{
				_sharedProperties[COLOR_PROFILE_NAME].setReadOnly(true);
			}
			
			_sharedProperties[RENDERING_INTENT] = makeSingleSharedInstance(RENDERING_INTENT);
			if (_sharedProperties[RENDERING_INTENT] != null)
			{
				_sharedProperties[RENDERING_INTENT].setReadOnly(true);
			}
			
			_sharedProperties[CLEAR] = makeSingleSharedInstance(CLEAR);
			if (_sharedProperties[CLEAR] != null)
			{
				_sharedProperties[CLEAR].setReadOnly(true);
			}
			
			_sharedProperties[FLOAT] = makeSingleSharedInstance(FLOAT);
			if (_sharedProperties[FLOAT] != null)
			{
				_sharedProperties[FLOAT].setReadOnly(true);
			}
			
			_sharedProperties[INTRUSION_DISPLACE] = makeSingleSharedInstance(INTRUSION_DISPLACE);
			if (_sharedProperties[INTRUSION_DISPLACE] != null)
			{
				_sharedProperties[INTRUSION_DISPLACE].setReadOnly(true);
			}
			
			// break-after and break-before, both shared, are requested in id order.
			_sharedProperties[BREAK_AFTER] = makeSingleSharedInstance(BREAK_AFTER);
			if (_sharedProperties[BREAK_AFTER] != null)
			{
				_sharedProperties[BREAK_AFTER].setReadOnly(true);
			}
			
			_sharedProperties[BREAK_BEFORE] = makeSingleSharedInstance(BREAK_BEFORE);
			if (_sharedProperties[BREAK_BEFORE] != null)
			{
				_sharedProperties[BREAK_BEFORE].setReadOnly(true);
			}
			
			_sharedProperties[KEEP_TOGETHER] = makeSingleSharedInstance(KEEP_TOGETHER);
			if (_sharedProperties[KEEP_TOGETHER] != null)
			{
				_sharedProperties[KEEP_TOGETHER].setReadOnly(true);
			}
			
			_sharedProperties[KEEP_WITH_NEXT] = makeSingleSharedInstance(KEEP_WITH_NEXT);
			if (_sharedProperties[KEEP_WITH_NEXT] != null)
			{
				_sharedProperties[KEEP_WITH_NEXT].setReadOnly(true);
			}
			
			_sharedProperties[KEEP_WITH_PREVIOUS] = makeSingleSharedInstance(KEEP_WITH_PREVIOUS);
			if (_sharedProperties[KEEP_WITH_PREVIOUS] != null)
			{
				_sharedProperties[KEEP_WITH_PREVIOUS].setReadOnly(true);
			}
			
			_sharedProperties[ORPHANS] = makeSingleSharedInstance(ORPHANS);
			if (_sharedProperties[ORPHANS] != null)
			{
				_sharedProperties[ORPHANS].setReadOnly(true);
			}
			
			_sharedProperties[WIDOWS] = makeSingleSharedInstance(WIDOWS);
			if (_sharedProperties[WIDOWS] != null)
			{
				_sharedProperties[WIDOWS].setReadOnly(true);
			}
			
			_sharedProperties[CLIP] = makeSingleSharedInstance(CLIP);
			if (_sharedProperties[CLIP] != null)
			{
				_sharedProperties[CLIP].setReadOnly(true);
			}
			
			_sharedProperties[OVERFLOW] = makeSingleSharedInstance(OVERFLOW);
			if (_sharedProperties[OVERFLOW] != null)
			{
				_sharedProperties[OVERFLOW].setReadOnly(true);
			}
			
			_sharedProperties[REFERENCE_ORIENTATION] = makeSingleSharedInstance(REFERENCE_ORIENTATION);
			if (_sharedProperties[REFERENCE_ORIENTATION] != null)
			{
				_sharedProperties[REFERENCE_ORIENTATION].setReadOnly(true);
			}
			
			_sharedProperties[SPAN] = makeSingleSharedInstance(SPAN);
			if (_sharedProperties[SPAN] != null)
			{
				_sharedProperties[SPAN].setReadOnly(true);
			}
			
			_sharedProperties[LEADER_ALIGNMENT] = makeSingleSharedInstance(LEADER_ALIGNMENT);
			if (_sharedProperties[LEADER_ALIGNMENT] != null)
			{
				_sharedProperties[LEADER_ALIGNMENT].setReadOnly(true);
			}
			
			_sharedProperties[LEADER_PATTERN] = makeSingleSharedInstance(LEADER_PATTERN);
			if (_sharedProperties[LEADER_PATTERN] != null)
			{
				_sharedProperties[LEADER_PATTERN].setReadOnly(true);
			}
			
			_sharedProperties[LEADER_PATTERN_WIDTH] = makeSingleSharedInstance(LEADER_PATTERN_WIDTH);
			if (_sharedProperties[LEADER_PATTERN_WIDTH] != null)
			{
				_sharedProperties[LEADER_PATTERN_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[LEADER_LENGTH] = makeSingleSharedInstance(LEADER_LENGTH);
			if (_sharedProperties[LEADER_LENGTH] != null)
			{
				_sharedProperties[LEADER_LENGTH].setReadOnly(true);
			}
			
			_sharedProperties[RULE_STYLE] = makeSingleSharedInstance(RULE_STYLE);
			if (_sharedProperties[RULE_STYLE] != null)
			{
				_sharedProperties[RULE_STYLE].setReadOnly(true);
			}
			
			_sharedProperties[RULE_THICKNESS] = makeSingleSharedInstance(RULE_THICKNESS);
			if (_sharedProperties[RULE_THICKNESS] != null)
			{
				_sharedProperties[RULE_THICKNESS].setReadOnly(true);
			}
			
			_sharedProperties[ACTIVE_STATE] = makeSingleSharedInstance(ACTIVE_STATE);
			if (_sharedProperties[ACTIVE_STATE] != null)
			{
				_sharedProperties[ACTIVE_STATE].setReadOnly(true);
			}
			
			_sharedProperties[AUTO_RESTORE] = makeSingleSharedInstance(AUTO_RESTORE);
			if (_sharedProperties[AUTO_RESTORE] != null)
			{
				_sharedProperties[AUTO_RESTORE].setReadOnly(true);
			}
			
			_sharedProperties[CASE_NAME] = makeSingleSharedInstance(CASE_NAME);
			if (_sharedProperties[CASE_NAME] != null)
			{
				_sharedProperties[CASE_NAME].setReadOnly(true);
			}
			
			_sharedProperties[CASE_TITLE] = makeSingleSharedInstance(CASE_TITLE);
			if (_sharedProperties[CASE_TITLE] != null)
			{
				_sharedProperties[CASE_TITLE].setReadOnly(true);
			}
			
			_sharedProperties[DESTINATION_PLACEMENT_OFFSET] = makeSingleSharedInstance(DESTINATION_PLACEMENT_OFFSET);
			if (_sharedProperties[DESTINATION_PLACEMENT_OFFSET] != null)
			{
				_sharedProperties[DESTINATION_PLACEMENT_OFFSET].setReadOnly(true);
			}
			
			// external-destination carries appendEvenIfNotInherited. Once stored, its shared
			// instance is made read-only like every other non-null result.
			_sharedProperties[EXTERNAL_DESTINATION] = makeSingleSharedInstance(EXTERNAL_DESTINATION);
			if (_sharedProperties[EXTERNAL_DESTINATION] != null)
			{
				_sharedProperties[EXTERNAL_DESTINATION].setReadOnly(true);
			}
			
			_sharedProperties[INDICATE_DESTINATION] = makeSingleSharedInstance(INDICATE_DESTINATION);
			if (_sharedProperties[INDICATE_DESTINATION] != null)
			{
				_sharedProperties[INDICATE_DESTINATION].setReadOnly(true);
			}
			
			_sharedProperties[INTERNAL_DESTINATION] = makeSingleSharedInstance(INTERNAL_DESTINATION);
			if (_sharedProperties[INTERNAL_DESTINATION] != null)
			{
				_sharedProperties[INTERNAL_DESTINATION].setReadOnly(true);
			}
			
			_sharedProperties[SHOW_DESTINATION] = makeSingleSharedInstance(SHOW_DESTINATION);
			if (_sharedProperties[SHOW_DESTINATION] != null)
			{
				_sharedProperties[SHOW_DESTINATION].setReadOnly(true);
			}
			
			_sharedProperties[STARTING_STATE] = makeSingleSharedInstance(STARTING_STATE);
			if (_sharedProperties[STARTING_STATE] != null)
			{
				_sharedProperties[STARTING_STATE].setReadOnly(true);
			}
			
			_sharedProperties[SWITCH_TO] = makeSingleSharedInstance(SWITCH_TO);
			if (_sharedProperties[SWITCH_TO] != null)
			{
				_sharedProperties[SWITCH_TO].setReadOnly(true);
			}
			
			_sharedProperties[TARGET_PRESENTATION_CONTEXT] = makeSingleSharedInstance(TARGET_PRESENTATION_CONTEXT);
			if (_sharedProperties[TARGET_PRESENTATION_CONTEXT] != null)
			{
				_sharedProperties[TARGET_PRESENTATION_CONTEXT].setReadOnly(true);
			}
			
			_sharedProperties[TARGET_PROCESSING_CONTEXT] = makeSingleSharedInstance(TARGET_PROCESSING_CONTEXT);
			if (_sharedProperties[TARGET_PROCESSING_CONTEXT] != null)
			{
				_sharedProperties[TARGET_PROCESSING_CONTEXT].setReadOnly(true);
			}
			
			_sharedProperties[TARGET_STYLESHEET] = makeSingleSharedInstance(TARGET_STYLESHEET);
			if (_sharedProperties[TARGET_STYLESHEET] != null)
			{
				_sharedProperties[TARGET_STYLESHEET].setReadOnly(true);
			}
			
			// The marker and retrieve ids, all shared, follow in id order.
			_sharedProperties[MARKER_CLASS_NAME] = makeSingleSharedInstance(MARKER_CLASS_NAME);
			if (_sharedProperties[MARKER_CLASS_NAME] != null)
			{
				_sharedProperties[MARKER_CLASS_NAME].setReadOnly(true);
			}
			
			_sharedProperties[RETRIEVE_CLASS_NAME] = makeSingleSharedInstance(RETRIEVE_CLASS_NAME);
			if (_sharedProperties[RETRIEVE_CLASS_NAME] != null)
			{
				_sharedProperties[RETRIEVE_CLASS_NAME].setReadOnly(true);
			}
			
			_sharedProperties[RETRIEVE_POSITION] = makeSingleSharedInstance(RETRIEVE_POSITION);
			if (_sharedProperties[RETRIEVE_POSITION] != null)
			{
				_sharedProperties[RETRIEVE_POSITION].setReadOnly(true);
			}
			
			_sharedProperties[RETRIEVE_BOUNDARY] = makeSingleSharedInstance(RETRIEVE_BOUNDARY);
			if (_sharedProperties[RETRIEVE_BOUNDARY] != null)
			{
				_sharedProperties[RETRIEVE_BOUNDARY].setReadOnly(true);
			}
			
			_sharedProperties[RETRIEVE_POSITION_WITHIN_TABLE] = makeSingleSharedInstance(RETRIEVE_POSITION_WITHIN_TABLE);
			if (_sharedProperties[RETRIEVE_POSITION_WITHIN_TABLE] != null)
			{
				_sharedProperties[RETRIEVE_POSITION_WITHIN_TABLE].setReadOnly(true);
			}
			
			_sharedProperties[RETRIEVE_BOUNDARY_WITHIN_TABLE] = makeSingleSharedInstance(RETRIEVE_BOUNDARY_WITHIN_TABLE);
			if (_sharedProperties[RETRIEVE_BOUNDARY_WITHIN_TABLE] != null)
			{
				_sharedProperties[RETRIEVE_BOUNDARY_WITHIN_TABLE].setReadOnly(true);
			}
			
			// format, grouping-separator, grouping-size and letter-value come next.
			_sharedProperties[FORMAT] = makeSingleSharedInstance(FORMAT);
			if (_sharedProperties[FORMAT] != null)
			{
				_sharedProperties[FORMAT].setReadOnly(true);
			}
			
			_sharedProperties[GROUPING_SEPARATOR] = makeSingleSharedInstance(GROUPING_SEPARATOR);
			if (_sharedProperties[GROUPING_SEPARATOR] != null)
			{
				_sharedProperties[GROUPING_SEPARATOR].setReadOnly(true);
			}
			
			_sharedProperties[GROUPING_SIZE] = makeSingleSharedInstance(GROUPING_SIZE);
			if (_sharedProperties[GROUPING_SIZE] != null)
			{
				_sharedProperties[GROUPING_SIZE].setReadOnly(true);
			}
			
			_sharedProperties[LETTER_VALUE] = makeSingleSharedInstance(LETTER_VALUE);
			if (_sharedProperties[LETTER_VALUE] != null)
			{
				_sharedProperties[LETTER_VALUE].setReadOnly(true);
			}
			
			_sharedProperties[BLANK_OR_NOT_BLANK] = makeSingleSharedInstance(BLANK_OR_NOT_BLANK);
			if (_sharedProperties[BLANK_OR_NOT_BLANK] != null)
			{
				_sharedProperties[BLANK_OR_NOT_BLANK].setReadOnly(true);
			}
			
			_sharedProperties[COLUMN_COUNT] = makeSingleSharedInstance(COLUMN_COUNT);
			if (_sharedProperties[COLUMN_COUNT] != null)
			{
				_sharedProperties[COLUMN_COUNT].setReadOnly(true);
			}
			
			_sharedProperties[COLUMN_GAP] = makeSingleSharedInstance(COLUMN_GAP);
			if (_sharedProperties[COLUMN_GAP] != null)
			{
				_sharedProperties[COLUMN_GAP].setReadOnly(true);
			}
			
			// extent is requested. flow-name, just after, is both shared and cached.
			_sharedProperties[EXTENT] = makeSingleSharedInstance(EXTENT);
			if (_sharedProperties[EXTENT] != null)
			{
				_sharedProperties[EXTENT].setReadOnly(true);
			}
			
			_sharedProperties[FLOW_NAME] = makeSingleSharedInstance(FLOW_NAME);
			if (_sharedProperties[FLOW_NAME] != null)
			{
				_sharedProperties[FLOW_NAME].setReadOnly(true);
			}
			
			_sharedProperties[FORCE_PAGE_COUNT] = makeSingleSharedInstance(FORCE_PAGE_COUNT);
			if (_sharedProperties[FORCE_PAGE_COUNT] != null)
			{
				_sharedProperties[FORCE_PAGE_COUNT].setReadOnly(true);
			}
			
			_sharedProperties[INITIAL_PAGE_NUMBER] = makeSingleSharedInstance(INITIAL_PAGE_NUMBER);
			if (_sharedProperties[INITIAL_PAGE_NUMBER] != null)
			{
				_sharedProperties[INITIAL_PAGE_NUMBER].setReadOnly(true);
			}
			
			_sharedProperties[MASTER_NAME] = makeSingleSharedInstance(MASTER_NAME);
			if (_sharedProperties[MASTER_NAME] != null)
			{
				_sharedProperties[MASTER_NAME].setReadOnly(true);
			}
			
			_sharedProperties[MASTER_REFERENCE] = makeSingleSharedInstance(MASTER_REFERENCE);
			if (_sharedProperties[MASTER_REFERENCE] != null)
			{
				_sharedProperties[MASTER_REFERENCE].setReadOnly(true);
			}
			
			_sharedProperties[MAXIMUM_REPEATS] = makeSingleSharedInstance(MAXIMUM_REPEATS);
			if (_sharedProperties[MAXIMUM_REPEATS] != null)
			{
				_sharedProperties[MAXIMUM_REPEATS].setReadOnly(true);
			}
			
			_sharedProperties[MEDIA_USAGE] = makeSingleSharedInstance(MEDIA_USAGE);
			if (_sharedProperties[MEDIA_USAGE] != null)
			{
				_sharedProperties[MEDIA_USAGE].setReadOnly(true);
			}
			
			_sharedProperties[ODD_OR_EVEN] = makeSingleSharedInstance(ODD_OR_EVEN);
			if (_sharedProperties[ODD_OR_EVEN] != null)
			{
				_sharedProperties[ODD_OR_EVEN].setReadOnly(true);
			}
			
			_sharedProperties[PAGE_HEIGHT] = makeSingleSharedInstance(PAGE_HEIGHT);
			if (_sharedProperties[PAGE_HEIGHT] != null)
			{
				_sharedProperties[PAGE_HEIGHT].setReadOnly(true);
			}
			
			_sharedProperties[PAGE_POSITION] = makeSingleSharedInstance(PAGE_POSITION);
			if (_sharedProperties[PAGE_POSITION] != null)
			{
				_sharedProperties[PAGE_POSITION].setReadOnly(true);
			}
			
			_sharedProperties[PAGE_WIDTH] = makeSingleSharedInstance(PAGE_WIDTH);
			if (_sharedProperties[PAGE_WIDTH] != null)
			{
				_sharedProperties[PAGE_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[PRECEDENCE] = makeSingleSharedInstance(PRECEDENCE);
			if (_sharedProperties[PRECEDENCE] != null)
			{
				_sharedProperties[PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[REGION_NAME] = makeSingleSharedInstance(REGION_NAME);
			if (_sharedProperties[REGION_NAME] != null)
			{
				_sharedProperties[REGION_NAME].setReadOnly(true);
			}
			
			// Requested regardless of flags, even though border-after-precedence has none.
			_sharedProperties[BORDER_AFTER_PRECEDENCE] = makeSingleSharedInstance(BORDER_AFTER_PRECEDENCE);
			if (_sharedProperties[BORDER_AFTER_PRECEDENCE] != null)
			{
				_sharedProperties[BORDER_AFTER_PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_BEFORE_PRECEDENCE] = makeSingleSharedInstance(BORDER_BEFORE_PRECEDENCE);
			if (_sharedProperties[BORDER_BEFORE_PRECEDENCE] != null)
			{
				_sharedProperties[BORDER_BEFORE_PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_COLLAPSE] = makeSingleSharedInstance(BORDER_COLLAPSE);
			if (_sharedProperties[BORDER_COLLAPSE] != null)
			{
				_sharedProperties[BORDER_COLLAPSE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_END_PRECEDENCE] = makeSingleSharedInstance(BORDER_END_PRECEDENCE);
			if (_sharedProperties[BORDER_END_PRECEDENCE] != null)
			{
				_sharedProperties[BORDER_END_PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_SEPARATION] = makeSingleSharedInstance(BORDER_SEPARATION);
			if (_sharedProperties[BORDER_SEPARATION] != null)
			{
				_sharedProperties[BORDER_SEPARATION].setReadOnly(true);
			}
			
			_sharedProperties[BORDER_START_PRECEDENCE] = makeSingleSharedInstance(BORDER_START_PRECEDENCE);
			if (_sharedProperties[BORDER_START_PRECEDENCE] != null)
			{
				_sharedProperties[BORDER_START_PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[CAPTION_SIDE] = makeSingleSharedInstance(CAPTION_SIDE);
			if (_sharedProperties[CAPTION_SIDE] != null)
			{
				_sharedProperties[CAPTION_SIDE].setReadOnly(true);
			}
			
			_sharedProperties[COLUMN_NUMBER] = makeSingleSharedInstance(COLUMN_NUMBER);
			if (_sharedProperties[COLUMN_NUMBER] != null)
			{
				_sharedProperties[COLUMN_NUMBER].setReadOnly(true);
			}
			
			// column-width is cached but not shared. Whether its slot is filled depends only on
			// the subclass.
			_sharedProperties[COLUMN_WIDTH] = makeSingleSharedInstance(COLUMN_WIDTH);
			if (_sharedProperties[COLUMN_WIDTH] != null)
			{
				_sharedProperties[COLUMN_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[EMPTY_CELLS] = makeSingleSharedInstance(EMPTY_CELLS);
			if (_sharedProperties[EMPTY_CELLS] != null)
			{
				_sharedProperties[EMPTY_CELLS].setReadOnly(true);
			}
			
			_sharedProperties[ENDS_ROW] = makeSingleSharedInstance(ENDS_ROW);
			if (_sharedProperties[ENDS_ROW] != null)
			{
				_sharedProperties[ENDS_ROW].setReadOnly(true);
			}
			
			_sharedProperties[NUMBER_COLUMNS_REPEATED] = makeSingleSharedInstance(NUMBER_COLUMNS_REPEATED);
			if (_sharedProperties[NUMBER_COLUMNS_REPEATED] != null)
			{
				_sharedProperties[NUMBER_COLUMNS_REPEATED].setReadOnly(true);
			}
			
			_sharedProperties[NUMBER_COLUMNS_SPANNED] = makeSingleSharedInstance(NUMBER_COLUMNS_SPANNED);
			if (_sharedProperties[NUMBER_COLUMNS_SPANNED] != null)
			{
				_sharedProperties[NUMBER_COLUMNS_SPANNED].setReadOnly(true);
			}
			
			_sharedProperties[STARTS_ROW] = makeSingleSharedInstance(STARTS_ROW);
			if (_sharedProperties[STARTS_ROW] != null)
			{
				_sharedProperties[STARTS_ROW].setReadOnly(true);
			}
			
			_sharedProperties[NUMBER_ROWS_SPANNED] = makeSingleSharedInstance(NUMBER_ROWS_SPANNED);
			if (_sharedProperties[NUMBER_ROWS_SPANNED] != null)
			{
				_sharedProperties[NUMBER_ROWS_SPANNED].setReadOnly(true);
			}
			
			_sharedProperties[TABLE_LAYOUT] = makeSingleSharedInstance(TABLE_LAYOUT);
			if (_sharedProperties[TABLE_LAYOUT] != null)
			{
				_sharedProperties[TABLE_LAYOUT].setReadOnly(true);
			}
			
			_sharedProperties[TABLE_OMIT_FOOTER_AT_BREAK] = makeSingleSharedInstance(TABLE_OMIT_FOOTER_AT_BREAK);
			if (_sharedProperties[TABLE_OMIT_FOOTER_AT_BREAK] != null)
			{
				_sharedProperties[TABLE_OMIT_FOOTER_AT_BREAK].setReadOnly(true);
			}
			
			_sharedProperties[TABLE_OMIT_HEADER_AT_BREAK] = makeSingleSharedInstance(TABLE_OMIT_HEADER_AT_BREAK);
			if (_sharedProperties[TABLE_OMIT_HEADER_AT_BREAK] != null)
			{
				_sharedProperties[TABLE_OMIT_HEADER_AT_BREAK].setReadOnly(true);
			}
			
			// direction and the glyph-orientation ids come next in the id order.
			_sharedProperties[DIRECTION] = makeSingleSharedInstance(DIRECTION);
			if (_sharedProperties[DIRECTION] != null)
			{
				_sharedProperties[DIRECTION].setReadOnly(true);
			}
			
			_sharedProperties[GLYPH_ORIENTATION_HORIZONTAL] = makeSingleSharedInstance(GLYPH_ORIENTATION_HORIZONTAL);
			if (_sharedProperties[GLYPH_ORIENTATION_HORIZONTAL] != null)
			{
				_sharedProperties[GLYPH_ORIENTATION_HORIZONTAL].setReadOnly(true);
			}
			
			_sharedProperties[GLYPH_ORIENTATION_VERTICAL] = makeSingleSharedInstance(GLYPH_ORIENTATION_VERTICAL);
			if (_sharedProperties[GLYPH_ORIENTATION_VERTICAL] != null)
			{
				_sharedProperties[GLYPH_ORIENTATION_VERTICAL].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_ALTITUDE] = makeSingleSharedInstance(TEXT_ALTITUDE);
			if (_sharedProperties[TEXT_ALTITUDE] != null)
			{
				_sharedProperties[TEXT_ALTITUDE].setReadOnly(true);
			}
			
			_sharedProperties[TEXT_DEPTH] = makeSingleSharedInstance(TEXT_DEPTH);
			if (_sharedProperties[TEXT_DEPTH] != null)
			{
				_sharedProperties[TEXT_DEPTH].setReadOnly(true);
			}
			
			_sharedProperties[UNICODE_BIDI] = makeSingleSharedInstance(UNICODE_BIDI);
			if (_sharedProperties[UNICODE_BIDI] != null)
			{
				_sharedProperties[UNICODE_BIDI].setReadOnly(true);
			}
			
			_sharedProperties[WRITING_MODE] = makeSingleSharedInstance(WRITING_MODE);
			if (_sharedProperties[WRITING_MODE] != null)
			{
				_sharedProperties[WRITING_MODE].setReadOnly(true);
			}
			
			_sharedProperties[CONTENT_TYPE] = makeSingleSharedInstance(CONTENT_TYPE);
			if (_sharedProperties[CONTENT_TYPE] != null)
			{
				_sharedProperties[CONTENT_TYPE].setReadOnly(true);
			}
			
			// id is one of the three ids flagged appendEvenIfNotInherited. Its slot is treated the
			// same way.
			_sharedProperties[ID] = makeSingleSharedInstance(ID);
			if (_sharedProperties[ID] != null)
			{
				_sharedProperties[ID].setReadOnly(true);
			}
			
			_sharedProperties[INDEX_KEY] = makeSingleSharedInstance(INDEX_KEY);
			if (_sharedProperties[INDEX_KEY] != null)
			{
				_sharedProperties[INDEX_KEY].setReadOnly(true);
			}
			
			_sharedProperties[REF_INDEX_KEY] = makeSingleSharedInstance(REF_INDEX_KEY);
			if (_sharedProperties[REF_INDEX_KEY] != null)
			{
				_sharedProperties[REF_INDEX_KEY].setReadOnly(true);
			}
			
			_sharedProperties[PROVISIONAL_LABEL_SEPARATION] = makeSingleSharedInstance(PROVISIONAL_LABEL_SEPARATION);
			if (_sharedProperties[PROVISIONAL_LABEL_SEPARATION] != null)
			{
				_sharedProperties[PROVISIONAL_LABEL_SEPARATION].setReadOnly(true);
			}
			
			_sharedProperties[PROVISIONAL_DISTANCE_BETWEEN_STARTS] = makeSingleSharedInstance(PROVISIONAL_DISTANCE_BETWEEN_STARTS);
			if (_sharedProperties[PROVISIONAL_DISTANCE_BETWEEN_STARTS] != null)
			{
				_sharedProperties[PROVISIONAL_DISTANCE_BETWEEN_STARTS].setReadOnly(true);
			}
			
			_sharedProperties[REF_ID] = makeSingleSharedInstance(REF_ID);
			if (_sharedProperties[REF_ID] != null)
			{
				_sharedProperties[REF_ID].setReadOnly(true);
			}
			
			_sharedProperties[SCORE_SPACES] = makeSingleSharedInstance(SCORE_SPACES);
			if (_sharedProperties[SCORE_SPACES] != null)
			{
				_sharedProperties[SCORE_SPACES].setReadOnly(true);
			}
			
			_sharedProperties[SRC] = makeSingleSharedInstance(SRC);
			if (_sharedProperties[SRC] != null)
			{
				_sharedProperties[SRC].setReadOnly(true);
			}
			
			_sharedProperties[VISIBILITY] = makeSingleSharedInstance(VISIBILITY);
			if (_sharedProperties[VISIBILITY] != null)
			{
				_sharedProperties[VISIBILITY].setReadOnly(true);
			}
			
			_sharedProperties[Z_INDEX] = makeSingleSharedInstance(Z_INDEX);
			if (_sharedProperties[Z_INDEX] != null)
			{
				_sharedProperties[Z_INDEX].setReadOnly(true);
			}
			
			// After Z_INDEX (230), the walk jumps to 253, matching the gap in the id constants.
			_sharedProperties[SPACE_MINIMUM] = makeSingleSharedInstance(SPACE_MINIMUM);
			if (_sharedProperties[SPACE_MINIMUM] != null)
			{
				_sharedProperties[SPACE_MINIMUM].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_MAXIMUM] = makeSingleSharedInstance(SPACE_MAXIMUM);
			if (_sharedProperties[SPACE_MAXIMUM] != null)
			{
				_sharedProperties[SPACE_MAXIMUM].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_OPTIMUM] = makeSingleSharedInstance(SPACE_OPTIMUM);
			if (_sharedProperties[SPACE_OPTIMUM] != null)
			{
				_sharedProperties[SPACE_OPTIMUM].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_RETAIN] = makeSingleSharedInstance(SPACE_RETAIN);
			if (_sharedProperties[SPACE_RETAIN] != null)
			{
				_sharedProperties[SPACE_RETAIN].setReadOnly(true);
			}
			
			_sharedProperties[SPACE_PRECEDENCE] = makeSingleSharedInstance(SPACE_PRECEDENCE);
			if (_sharedProperties[SPACE_PRECEDENCE] != null)
			{
				_sharedProperties[SPACE_PRECEDENCE].setReadOnly(true);
			}
			
			_sharedProperties[LENGTH_CONDITIONAL_CONDITIONALITY] = makeSingleSharedInstance(LENGTH_CONDITIONAL_CONDITIONALITY);
			if (_sharedProperties[LENGTH_CONDITIONAL_CONDITIONALITY] != null)
			{
				_sharedProperties[LENGTH_CONDITIONAL_CONDITIONALITY].setReadOnly(true);
			}
			
			_sharedProperties[INLINE_PROGRESSION_DIRECTION] = makeSingleSharedInstance(INLINE_PROGRESSION_DIRECTION);
			if (_sharedProperties[INLINE_PROGRESSION_DIRECTION] != null)
			{
				_sharedProperties[INLINE_PROGRESSION_DIRECTION].setReadOnly(true);
			}
			
			// The walk goes straight from BLOCK_PROGRESSION_DIRECTION (260) to SUBJECT (262).
			// HYPERLINKNUMBER (261) is not requested, and its slot keeps whatever it held before.
			_sharedProperties[BLOCK_PROGRESSION_DIRECTION] = makeSingleSharedInstance(BLOCK_PROGRESSION_DIRECTION);
			if (_sharedProperties[BLOCK_PROGRESSION_DIRECTION] != null)
			{
				_sharedProperties[BLOCK_PROGRESSION_DIRECTION].setReadOnly(true);
			}
			
			// The document-level ids subject through open have no flags, but each is still offered
			// a shared slot.
			_sharedProperties[SUBJECT] = makeSingleSharedInstance(SUBJECT);
			if (_sharedProperties[SUBJECT] != null)
			{
				_sharedProperties[SUBJECT].setReadOnly(true);
			}
			
			_sharedProperties[AUTHOR] = makeSingleSharedInstance(AUTHOR);
			if (_sharedProperties[AUTHOR] != null)
			{
				_sharedProperties[AUTHOR].setReadOnly(true);
			}
			
			_sharedProperties[KEYWORDS] = makeSingleSharedInstance(KEYWORDS);
			if (_sharedProperties[KEYWORDS] != null)
			{
				_sharedProperties[KEYWORDS].setReadOnly(true);
			}
			
			_sharedProperties[TITLE] = makeSingleSharedInstance(TITLE);
			if (_sharedProperties[TITLE] != null)
			{
				_sharedProperties[TITLE].setReadOnly(true);
			}
			
			_sharedProperties[CREATOR] = makeSingleSharedInstance(CREATOR);
			if (_sharedProperties[CREATOR] != null)
			{
				_sharedProperties[CREATOR].setReadOnly(true);
			}
			
			_sharedProperties[PAGE_MODE] = makeSingleSharedInstance(PAGE_MODE);
			if (_sharedProperties[PAGE_MODE] != null)
			{
				_sharedProperties[PAGE_MODE].setReadOnly(true);
			}
			
			_sharedProperties[DPI] = makeSingleSharedInstance(DPI);
			if (_sharedProperties[DPI] != null)
			{
				_sharedProperties[DPI].setReadOnly(true);
			}
			
			_sharedProperties[OPEN] = makeSingleSharedInstance(OPEN);
			if (_sharedProperties[OPEN] != null)
			{
				_sharedProperties[OPEN].setReadOnly(true);
			}
			
			// kern is inherited. After the counter ids, the walk moves to the range ids at 286.
			_sharedProperties[KERN] = makeSingleSharedInstance(KERN);
			if (_sharedProperties[KERN] != null)
			{
				_sharedProperties[KERN].setReadOnly(true);
			}
			
			_sharedProperties[COUNTER_NAME] = makeSingleSharedInstance(COUNTER_NAME);
			if (_sharedProperties[COUNTER_NAME] != null)
			{
				_sharedProperties[COUNTER_NAME].setReadOnly(true);
			}
			
			_sharedProperties[COUNTER_POST_INCREMENT] = makeSingleSharedInstance(COUNTER_POST_INCREMENT);
			if (_sharedProperties[COUNTER_POST_INCREMENT] != null)
			{
				_sharedProperties[COUNTER_POST_INCREMENT].setReadOnly(true);
			}
			
			_sharedProperties[COUNTER_PRE_INCREMENT] = makeSingleSharedInstance(COUNTER_PRE_INCREMENT);
			if (_sharedProperties[COUNTER_PRE_INCREMENT] != null)
			{
				_sharedProperties[COUNTER_PRE_INCREMENT].setReadOnly(true);
			}
			
			_sharedProperties[COUNTER_INITIAL_VALUE] = makeSingleSharedInstance(COUNTER_INITIAL_VALUE);
			if (_sharedProperties[COUNTER_INITIAL_VALUE] != null)
			{
				_sharedProperties[COUNTER_INITIAL_VALUE].setReadOnly(true);
			}
			
			// This request follows COUNTER_INITIAL_VALUE (274). Ids 275 to 285 are not requested,
			// so their slots keep their prior values.
			_sharedProperties[RANGE_MINIMUM] = makeSingleSharedInstance(RANGE_MINIMUM);
			if (_sharedProperties[RANGE_MINIMUM] != null)
			{
				_sharedProperties[RANGE_MINIMUM].setReadOnly(true);
			}
			
			_sharedProperties[RANGE_MAXIMUM] = makeSingleSharedInstance(RANGE_MAXIMUM);
			if (_sharedProperties[RANGE_MAXIMUM] != null)
			{
				_sharedProperties[RANGE_MAXIMUM].setReadOnly(true);
			}
			
			_sharedProperties[RANGE_OPTIMUM] = makeSingleSharedInstance(RANGE_OPTIMUM);
			if (_sharedProperties[RANGE_OPTIMUM] != null)
			{
				_sharedProperties[RANGE_OPTIMUM].setReadOnly(true);
			}
			
			_sharedProperties[BSEP_BLOCK_PROGRESSION_DIRECTION] = makeSingleSharedInstance(BSEP_BLOCK_PROGRESSION_DIRECTION);
			if (_sharedProperties[BSEP_BLOCK_PROGRESSION_DIRECTION] != null)
			{
				_sharedProperties[BSEP_BLOCK_PROGRESSION_DIRECTION].setReadOnly(true);
			}
			
			_sharedProperties[BSEP_INLINE_PROGRESSION_DIRECTION] = makeSingleSharedInstance(BSEP_INLINE_PROGRESSION_DIRECTION);
			if (_sharedProperties[BSEP_INLINE_PROGRESSION_DIRECTION] != null)
			{
				_sharedProperties[BSEP_INLINE_PROGRESSION_DIRECTION].setReadOnly(true);
			}
			
			// The overflow-warning id, 291, is the last before the prefixed page ids.
			_sharedProperties[WARNING_ON_OVERFLOW] = makeSingleSharedInstance(WARNING_ON_OVERFLOW);
			if (_sharedProperties[WARNING_ON_OVERFLOW] != null)
			{
				_sharedProperties[WARNING_ON_OVERFLOW].setReadOnly(true);
			}
			
			// The bleed ids, 292 to 295, come next. The following trim block starts at 297, since
			// no constant uses 296.
			_sharedProperties[BLEED_TOP_WIDTH] = makeSingleSharedInstance(BLEED_TOP_WIDTH);
			if (_sharedProperties[BLEED_TOP_WIDTH] != null)
			{
				_sharedProperties[BLEED_TOP_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BLEED_LEFT_WIDTH] = makeSingleSharedInstance(BLEED_LEFT_WIDTH);
			if (_sharedProperties[BLEED_LEFT_WIDTH] != null)
			{
				_sharedProperties[BLEED_LEFT_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BLEED_BOTTOM_WIDTH] = makeSingleSharedInstance(BLEED_BOTTOM_WIDTH);
			if (_sharedProperties[BLEED_BOTTOM_WIDTH] != null)
			{
				_sharedProperties[BLEED_BOTTOM_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[BLEED_RIGHT_WIDTH] = makeSingleSharedInstance(BLEED_RIGHT_WIDTH);
			if (_sharedProperties[BLEED_RIGHT_WIDTH] != null)
			{
				_sharedProperties[BLEED_RIGHT_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[TRIM_TOP_WIDTH] = makeSingleSharedInstance(TRIM_TOP_WIDTH);
			if (_sharedProperties[TRIM_TOP_WIDTH] != null)
			{
				_sharedProperties[TRIM_TOP_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[TRIM_LEFT_WIDTH] = makeSingleSharedInstance(TRIM_LEFT_WIDTH);
			if (_sharedProperties[TRIM_LEFT_WIDTH] != null)
			{
				_sharedProperties[TRIM_LEFT_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[TRIM_BOTTOM_WIDTH] = makeSingleSharedInstance(TRIM_BOTTOM_WIDTH);
			if (_sharedProperties[TRIM_BOTTOM_WIDTH] != null)
			{
				_sharedProperties[TRIM_BOTTOM_WIDTH].setReadOnly(true);
			}
			
			_sharedProperties[TRIM_RIGHT_WIDTH] = makeSingleSharedInstance(TRIM_RIGHT_WIDTH);
			if (_sharedProperties[TRIM_RIGHT_WIDTH] != null)
			{
				_sharedProperties[TRIM_RIGHT_WIDTH].setReadOnly(true);
			}
			
			// The overprint ids start at 302, since no constant uses 301.
			_sharedProperties[OVERPRINT_STROKING] = makeSingleSharedInstance(OVERPRINT_STROKING);
			if (_sharedProperties[OVERPRINT_STROKING] != null)
			{
				_sharedProperties[OVERPRINT_STROKING].setReadOnly(true);
			}
			
			_sharedProperties[OVERPRINT_NONSTROKING] = makeSingleSharedInstance(OVERPRINT_NONSTROKING);
			if (_sharedProperties[OVERPRINT_NONSTROKING] != null)
			{
				_sharedProperties[OVERPRINT_NONSTROKING].setReadOnly(true);
			}
			
			// The last request, for the highest id, 304. Once this call returns without throwing,
			// every id in the list has been requested.
			_sharedProperties[OVERPRINT_MODE] = makeSingleSharedInstance(OVERPRINT_MODE);
			if (_sharedProperties[OVERPRINT_MODE] != null)
			{
				_sharedProperties[OVERPRINT_MODE].setReadOnly(true);
			}
		}
				
		#endregion Methods
	}
}
