/*
 * Builds a fixed registry of formatting properties keyed by small integer ids from 1 to 340. The
 * registry has a name-to-id map, an id-to-name array, several per-id boolean flag arrays, two
 * per-id target tables for the relative border and padding ids, and a reflected constructor for
 * each property class. The constructor fills all of these in one run. populateSharedProperties is
 * a separate public step that a caller runs after construction: it asks the derived class's
 * makeSingleSharedInstance for an instance per id and stores each non-null result, marked
 * read-only, in _sharedProperties. Every table is a parallel array of length 341 indexed directly
 * by id, so slot 0 and every id never registered keep their default null, false or 0.
 */
using System;
using ibex4;
using ibex4.renderer;
using ibex4.collections;
using ibex4.properties;

namespace ibex4.properties {
	/// <summary>
	/// Abstract base that owns every table; a derived class supplies makeSingleSharedInstance and
	/// gets the filled tables from this constructor. All tables except _sharedProperties are public
	/// fields, so code outside the hierarchy can read and also overwrite their entries directly.
	/// The length 341 is the largest id, 340, plus one. Registering an id of 341 or more without
	/// enlarging every array would throw IndexOutOfRangeException from the constructor.
	/// </summary>
	internal abstract class BasePropertyFactory {
		/// <summary>
		/// True only for ids 32 through 43 (border before, after, start and end, each with color,
		/// style and width) and 56 through 59 (padding before, after, start and end). For these ids
		/// lrtb and rltb hold a replacement id. For every other id this flag stays false and both
		/// tables hold 0, which is slot 0, a slot with no name.
		/// </summary>
		public bool[] relative = new bool[341];
		/// <summary>
		/// Maps each registered property name string to its id, stored as a short. The reverse
		/// lookup goes through names. The constructor writes both for every id, and nothing here
		/// checks that the two agree, so an edit must change both. Ids that are never registered,
		/// such as 231 through 252, have no key here.
		/// </summary>
		public GenericMap nameToId = new GenericMap();
		/// <summary>
		/// Per-id flag independent of allowsInherit. 75, 122, 147, 192, 194, 214, 261, 272 and 334
		/// are marked inherited but not allowsInherit. 153 and 154 are marked inherited together
		/// with appendEvenIfNotInherited, also without allowsInherit. Most other inherited ids,
		/// such as 64 font-family and 125 color, carry both flags.
		/// </summary>
		public bool[] inherited = new bool[341];
		/// <summary>
		/// Set for exactly three ids: 153 external-destination, 154 internal-destination and 216
		/// id. The first two are also marked inherited. 216 is not, so it is the one id where this
		/// flag appears without inherited.
		/// </summary>
		public bool[] appendEvenIfNotInherited = new bool[341];
		/// <summary>
		/// Per-id flag filled alongside the others. The offsets 4 to 7, the background group 26 to
		/// 31 and every border and padding id from 32 to 63 carry it without inherited. The aural
		/// ids 8 through 25 carry no flag at all.
		/// </summary>
		public bool[] allowsInherit = new bool[341];
		/// <summary>
		/// Per-id flag set only by the constructor. populateSharedProperties does not read it: it
		/// asks makeSingleSharedInstance for every id that received a constructor entry except 261,
		/// whether or not this flag is set. Whether a slot of _sharedProperties ends up filled
		/// therefore depends on what that method returns.
		/// </summary>
		public bool[] shared = new bool[341];
		/// <summary>
		/// Per-id flag independent of shared. For example, 2 role is cached but not shared, 26
		/// background-attachment is shared but not cached, and 8 to 25 have neither.
		/// </summary>
		public bool[] cached = new bool[341];
		/// <summary>
		/// Id-to-name table, the inverse of nameToId. Slots 0, 231 to 252, 302, 307 and 336 are
		/// never assigned and stay null, so code that walks this array by index meets nulls there.
		/// </summary>
		public String[] names = new String[341];
		/// <summary>
		/// For a relative id, the id that replaces it under lrtb; the value is itself an index into
		/// these same arrays. Before and after ids map to the top and bottom ids, while start and
		/// end split. Border-start-color 38 maps here to 50, border-left-color, and
		/// border-end-color 41 maps to 53, border-right-color. No target is itself relative, so one
		/// lookup resolves an id. Non-relative ids hold 0.
		/// </summary>
		public short[] lrtb = new short[341];
		/// <summary>
		/// Counterpart of lrtb with start and end swapped. 38 maps to 53, border-right-color, and
		/// 41 maps to 50, border-left-color. Padding-start 58 maps to 63, padding-right, where lrtb
		/// gives 62. For the before and after ids both tables hold the same value; for example, 32
		/// maps to 44 in each.
		/// </summary>
		public short[] rltb = new short[341];
		/// <summary>
		/// Reflected constructors, one slot per id, each looked up with a single RenderingContext
		/// parameter. Type.GetConstructor returns null when a class has no public instance
		/// constructor with exactly that parameter list, so a listed id can still hold null. Ids
		/// 277 to 287 and the unnamed slots are never assigned and stay null as well.
		/// </summary>
		public System.Reflection.ConstructorInfo[] _constructors = new System.Reflection.ConstructorInfo[341];
		/// <summary>
		/// Written only by populateSharedProperties; until that runs, every slot is null. Each
		/// stored instance has had setReadOnly(true) called on it, and a null result from
		/// makeSingleSharedInstance leaves its slot null.
		/// </summary>
		protected Property[] _sharedProperties = new Property[341];
		/// <summary>
		/// Supplied by the derived class and called once per visited id by
		/// populateSharedProperties. Returning null is allowed and leaves that id without a shared
		/// instance. The ids passed in lie between 1 and 340 and are those given a constructor
		/// entry, except 261.
		/// </summary>
		public abstract Property makeSingleSharedInstance(int id);

		/// <summary>
		/// Fills every table in one pass per id: nameToId, then names, then whichever flags apply,
		/// then lrtb and rltb for relative ids. The reflection lookups follow in a separate block.
		/// C# runs this base constructor before a derived constructor's body, so the tables are
		/// complete before that body runs. Derived field initializers run earlier still and see
		/// empty tables.
		/// </summary>
		public BasePropertyFactory() {
			// Ids start at 1, and slot 0 is left unassigned in every table. A 0 read from lrtb or
			// rltb therefore points at names[0], which is null. Every id is cast to short before
			// it is stored.
			nameToId["source-document"] = (short)1;
			names[1] = "source-document";
			// Source-document carries only allowsInherit. It is neither shared nor cached, unlike
			// the positioning ids 3 to 7 that follow.
			allowsInherit[1] = true;
			nameToId["role"] = (short)2;
			names[2] = "role";
			allowsInherit[2] = true;
			// Role is the first id marked cached without shared.
			cached[2] = true;
			// Absolute-position and the four offsets 4 to 7 share one pattern: allowsInherit,
			// shared and cached, with no inherited flag and no lrtb or rltb entry.
			nameToId["absolute-position"] = (short)3;
			names[3] = "absolute-position";
			allowsInherit[3] = true;
			shared[3] = true;
			cached[3] = true;
			nameToId["top"] = (short)4;
			names[4] = "top";
			allowsInherit[4] = true;
			shared[4] = true;
			cached[4] = true;
			nameToId["right"] = (short)5;
			names[5] = "right";
			allowsInherit[5] = true;
			shared[5] = true;
			cached[5] = true;
			nameToId["bottom"] = (short)6;
			names[6] = "bottom";
			allowsInherit[6] = true;
			shared[6] = true;
			cached[6] = true;
			nameToId["left"] = (short)7;
			names[7] = "left";
			allowsInherit[7] = true;
			shared[7] = true;
			cached[7] = true;
			// Ids 8 to 25 receive a name only. Every flag stays false, and lrtb and rltb stay 0,
			// for all of them.
			nameToId["azimuth"] = (short)8;
			names[8] = "azimuth";
			nameToId["cue-after"] = (short)9;
			names[9] = "cue-after";
			nameToId["cue-before"] = (short)10;
			names[10] = "cue-before";
			nameToId["elevation"] = (short)11;
			names[11] = "elevation";
			nameToId["pause-after"] = (short)12;
			names[12] = "pause-after";
			nameToId["pause-before"] = (short)13;
			names[13] = "pause-before";
			nameToId["pitch"] = (short)14;
			names[14] = "pitch";
			nameToId["pitch-range"] = (short)15;
			names[15] = "pitch-range";
			nameToId["play-during"] = (short)16;
			names[16] = "play-during";
			nameToId["richness"] = (short)17;
			names[17] = "richness";
			nameToId["speak"] = (short)18;
			names[18] = "speak";
			nameToId["speak-header"] = (short)19;
			names[19] = "speak-header";
			nameToId["speak-numeral"] = (short)20;
			names[20] = "speak-numeral";
			nameToId["speak-punctuation"] = (short)21;
			names[21] = "speak-punctuation";
			nameToId["speak-rate"] = (short)22;
			names[22] = "speak-rate";
			nameToId["stress"] = (short)23;
			names[23] = "stress";
			nameToId["voice-family"] = (short)24;
			names[24] = "voice-family";
			nameToId["volume"] = (short)25;
			names[25] = "volume";
			// The background group 26 to 31 carries allowsInherit and shared.
			// Background-attachment 26 is the one member without cached.
			nameToId["background-attachment"] = (short)26;
			names[26] = "background-attachment";
			allowsInherit[26] = true;
			shared[26] = true;
			nameToId["background-color"] = (short)27;
			names[27] = "background-color";
			allowsInherit[27] = true;
			shared[27] = true;
			cached[27] = true;
			nameToId["background-image"] = (short)28;
			names[28] = "background-image";
			allowsInherit[28] = true;
			shared[28] = true;
			cached[28] = true;
			nameToId["background-repeat"] = (short)29;
			names[29] = "background-repeat";
			allowsInherit[29] = true;
			shared[29] = true;
			cached[29] = true;
			nameToId["background-position-horizontal"] = (short)30;
			names[30] = "background-position-horizontal";
			allowsInherit[30] = true;
			shared[30] = true;
			cached[30] = true;
			nameToId["background-position-vertical"] = (short)31;
			names[31] = "background-position-vertical";
			allowsInherit[31] = true;
			shared[31] = true;
			cached[31] = true;
			// First relative id. Its lrtb and rltb entries both point to 44, border-top-color,
			// because the two tables agree for every before and after id. Like 44 itself, 32
			// carries cached but not shared.
			nameToId["border-before-color"] = (short)32;
			names[32] = "border-before-color";
			// Relative, lrtb and rltb are set together for each of 32 through 43 and 56 through
			// 59. A true relative flag therefore always comes with a nonzero target in both
			// tables.
			relative[32] = true;
			allowsInherit[32] = true;
			cached[32] = true;
			// The targets follow the color, style, width order of the source ids, so 32, 33, 34
			// map to 44, 45, 46.
			lrtb[32] = 44;
			rltb[32] = 44;
			nameToId["border-before-style"] = (short)33;
			names[33] = "border-before-style";
			relative[33] = true;
			allowsInherit[33] = true;
			shared[33] = true;
			cached[33] = true;
			lrtb[33] = 45;
			rltb[33] = 45;
			nameToId["border-before-width"] = (short)34;
			names[34] = "border-before-width";
			relative[34] = true;
			allowsInherit[34] = true;
			shared[34] = true;
			cached[34] = true;
			lrtb[34] = 46;
			rltb[34] = 46;
			// The after ids 35 to 37 map to the bottom ids in both tables: 35 to 47, 36 to 48 and
			// 37 to 49.
			nameToId["border-after-color"] = (short)35;
			names[35] = "border-after-color";
			relative[35] = true;
			allowsInherit[35] = true;
			cached[35] = true;
			lrtb[35] = 47;
			rltb[35] = 47;
			nameToId["border-after-style"] = (short)36;
			names[36] = "border-after-style";
			relative[36] = true;
			allowsInherit[36] = true;
			shared[36] = true;
			cached[36] = true;
			lrtb[36] = 48;
			rltb[36] = 48;
			nameToId["border-after-width"] = (short)37;
			names[37] = "border-after-width";
			relative[37] = true;
			allowsInherit[37] = true;
			shared[37] = true;
			cached[37] = true;
			lrtb[37] = 49;
			rltb[37] = 49;
			// The start ids are where the two tables first differ: lrtb sends 38 to 50,
			// border-left-color, and rltb sends it to 53, border-right-color. The two targets
			// differ by 3 for each of 38, 39 and 40.
			nameToId["border-start-color"] = (short)38;
			names[38] = "border-start-color";
			relative[38] = true;
			allowsInherit[38] = true;
			shared[38] = true;
			cached[38] = true;
			lrtb[38] = 50;
			// Worked case: an rltb lookup for 38 yields 53, and names[53] is border-right-color,
			// an id whose own relative flag is false.
			rltb[38] = 53;
			nameToId["border-start-style"] = (short)39;
			names[39] = "border-start-style";
			relative[39] = true;
			allowsInherit[39] = true;
			shared[39] = true;
			cached[39] = true;
			lrtb[39] = 51;
			rltb[39] = 54;
			nameToId["border-start-width"] = (short)40;
			names[40] = "border-start-width";
			relative[40] = true;
			allowsInherit[40] = true;
			shared[40] = true;
			cached[40] = true;
			lrtb[40] = 52;
			rltb[40] = 55;
			// The end ids mirror the start ids: 41 goes to 53 under lrtb and to 50 under rltb, the
			// reverse of 38. Choosing the other table swaps start and end and leaves before and
			// after unchanged.
			nameToId["border-end-color"] = (short)41;
			names[41] = "border-end-color";
			relative[41] = true;
			allowsInherit[41] = true;
			cached[41] = true;
			// Under lrtb the end color maps to the right color, 53, the same id that rltb gives
			// for the start color 38.
			lrtb[41] = 53;
			rltb[41] = 50;
			nameToId["border-end-style"] = (short)42;
			names[42] = "border-end-style";
			relative[42] = true;
			allowsInherit[42] = true;
			shared[42] = true;
			cached[42] = true;
			lrtb[42] = 54;
			rltb[42] = 51;
			// Worked case: nameToId gives 43 for border-end-width. lrtb[43] is 55, named
			// border-right-width, and rltb[43] is 52, named border-left-width.
			nameToId["border-end-width"] = (short)43;
			names[43] = "border-end-width";
			relative[43] = true;
			allowsInherit[43] = true;
			shared[43] = true;
			cached[43] = true;
			lrtb[43] = 55;
			rltb[43] = 52;
			// The absolute border ids 44 to 55 are the targets of the relative ones and are not
			// relative themselves, so they have no lrtb or rltb entries. Color ids 44, 47, 50 and
			// 53 carry cached but not shared; the style and width ids carry both.
			nameToId["border-top-color"] = (short)44;
			names[44] = "border-top-color";
			allowsInherit[44] = true;
			cached[44] = true;
			nameToId["border-top-style"] = (short)45;
			names[45] = "border-top-style";
			allowsInherit[45] = true;
			shared[45] = true;
			cached[45] = true;
			nameToId["border-top-width"] = (short)46;
			names[46] = "border-top-width";
			allowsInherit[46] = true;
			shared[46] = true;
			cached[46] = true;
			nameToId["border-bottom-color"] = (short)47;
			names[47] = "border-bottom-color";
			allowsInherit[47] = true;
			cached[47] = true;
			nameToId["border-bottom-style"] = (short)48;
			names[48] = "border-bottom-style";
			allowsInherit[48] = true;
			shared[48] = true;
			cached[48] = true;
			nameToId["border-bottom-width"] = (short)49;
			names[49] = "border-bottom-width";
			allowsInherit[49] = true;
			shared[49] = true;
			cached[49] = true;
			nameToId["border-left-color"] = (short)50;
			names[50] = "border-left-color";
			allowsInherit[50] = true;
			cached[50] = true;
			nameToId["border-left-style"] = (short)51;
			names[51] = "border-left-style";
			allowsInherit[51] = true;
			shared[51] = true;
			cached[51] = true;
			nameToId["border-left-width"] = (short)52;
			names[52] = "border-left-width";
			allowsInherit[52] = true;
			shared[52] = true;
			cached[52] = true;
			nameToId["border-right-color"] = (short)53;
			names[53] = "border-right-color";
			allowsInherit[53] = true;
			cached[53] = true;
			nameToId["border-right-style"] = (short)54;
			names[54] = "border-right-style";
			allowsInherit[54] = true;
			shared[54] = true;
			cached[54] = true;
			nameToId["border-right-width"] = (short)55;
			names[55] = "border-right-width";
			allowsInherit[55] = true;
			shared[55] = true;
			cached[55] = true;
			// Padding follows the border scheme, with 56 to 59 mapping into 60 to 63. Before goes
			// to 60, padding-top, and after goes to 61, padding-bottom, in both tables.
			nameToId["padding-before"] = (short)56;
			names[56] = "padding-before";
			relative[56] = true;
			allowsInherit[56] = true;
			shared[56] = true;
			cached[56] = true;
			lrtb[56] = 60;
			rltb[56] = 60;
			nameToId["padding-after"] = (short)57;
			names[57] = "padding-after";
			relative[57] = true;
			allowsInherit[57] = true;
			shared[57] = true;
			cached[57] = true;
			lrtb[57] = 61;
			rltb[57] = 61;
			// Padding-start 58 maps to 62, padding-left, under lrtb and to 63, padding-right,
			// under rltb. Padding-end 59 takes the reverse pair.
			nameToId["padding-start"] = (short)58;
			names[58] = "padding-start";
			relative[58] = true;
			allowsInherit[58] = true;
			shared[58] = true;
			cached[58] = true;
			lrtb[58] = 62;
			rltb[58] = 63;
			nameToId["padding-end"] = (short)59;
			names[59] = "padding-end";
			relative[59] = true;
			allowsInherit[59] = true;
			shared[59] = true;
			cached[59] = true;
			lrtb[59] = 63;
			rltb[59] = 62;
			// The absolute padding ids 60 to 63 carry allowsInherit, shared and cached and have no
			// mapping entries.
			nameToId["padding-top"] = (short)60;
			names[60] = "padding-top";
			allowsInherit[60] = true;
			shared[60] = true;
			cached[60] = true;
			nameToId["padding-bottom"] = (short)61;
			names[61] = "padding-bottom";
			allowsInherit[61] = true;
			shared[61] = true;
			cached[61] = true;
			nameToId["padding-left"] = (short)62;
			names[62] = "padding-left";
			allowsInherit[62] = true;
			shared[62] = true;
			cached[62] = true;
			nameToId["padding-right"] = (short)63;
			names[63] = "padding-right";
			allowsInherit[63] = true;
			shared[63] = true;
			cached[63] = true;
			// The font group is the first run of ids marked inherited. Font-family 64 carries
			// inherited, allowsInherit, shared and cached. Font-selection-strategy 65 lacks
			// cached, and font-size 66 lacks shared.
			nameToId["font-family"] = (short)64;
			names[64] = "font-family";
			inherited[64] = true;
			allowsInherit[64] = true;
			shared[64] = true;
			cached[64] = true;
			nameToId["font-selection-strategy"] = (short)65;
			names[65] = "font-selection-strategy";
			inherited[65] = true;
			allowsInherit[65] = true;
			shared[65] = true;
			nameToId["font-size"] = (short)66;
			names[66] = "font-size";
			inherited[66] = true;
			allowsInherit[66] = true;
			cached[66] = true;
			// Font-stretch 67 and font-size-adjust 68 are shared and cached but marked neither
			// inherited nor allowsInherit, unlike their neighbours 64 to 66 and 69 to 71.
			nameToId["font-stretch"] = (short)67;
			names[67] = "font-stretch";
			shared[67] = true;
			cached[67] = true;
			nameToId["font-size-adjust"] = (short)68;
			names[68] = "font-size-adjust";
			shared[68] = true;
			cached[68] = true;
			nameToId["font-style"] = (short)69;
			names[69] = "font-style";
			inherited[69] = true;
			allowsInherit[69] = true;
			shared[69] = true;
			cached[69] = true;
			nameToId["font-variant"] = (short)70;
			names[70] = "font-variant";
			inherited[70] = true;
			allowsInherit[70] = true;
			shared[70] = true;
			cached[70] = true;
			nameToId["font-weight"] = (short)71;
			names[71] = "font-weight";
			inherited[71] = true;
			allowsInherit[71] = true;
			shared[71] = true;
			cached[71] = true;
			// Country, language and script are shared, and only language 73 is also cached.
			nameToId["country"] = (short)72;
			names[72] = "country";
			shared[72] = true;
			nameToId["language"] = (short)73;
			names[73] = "language";
			shared[73] = true;
			cached[73] = true;
			nameToId["script"] = (short)74;
			names[74] = "script";
			shared[74] = true;
			// Hyphenate 75 is inherited and cached without allowsInherit. The hyphenation ids 76
			// to 79 are inherited and allowsInherit, with no shared or cached flag.
			nameToId["hyphenate"] = (short)75;
			names[75] = "hyphenate";
			inherited[75] = true;
			cached[75] = true;
			nameToId["hyphenation-character"] = (short)76;
			names[76] = "hyphenation-character";
			inherited[76] = true;
			allowsInherit[76] = true;
			nameToId["hyphenation-push-character-count"] = (short)77;
			names[77] = "hyphenation-push-character-count";
			inherited[77] = true;
			allowsInherit[77] = true;
			nameToId["hyphenation-remain-character-count"] = (short)78;
			names[78] = "hyphenation-remain-character-count";
			inherited[78] = true;
			allowsInherit[78] = true;
			nameToId["hyphenation-ladder-count"] = (short)79;
			names[79] = "hyphenation-ladder-count";
			inherited[79] = true;
			allowsInherit[79] = true;
			// The margins 80 to 83 use the same pattern as the absolute padding ids:
			// allowsInherit, shared and cached. They are not relative and get no lrtb or rltb
			// entry.
			nameToId["margin-top"] = (short)80;
			names[80] = "margin-top";
			allowsInherit[80] = true;
			shared[80] = true;
			cached[80] = true;
			nameToId["margin-bottom"] = (short)81;
			names[81] = "margin-bottom";
			allowsInherit[81] = true;
			shared[81] = true;
			cached[81] = true;
			nameToId["margin-left"] = (short)82;
			names[82] = "margin-left";
			allowsInherit[82] = true;
			shared[82] = true;
			cached[82] = true;
			nameToId["margin-right"] = (short)83;
			names[83] = "margin-right";
			allowsInherit[83] = true;
			shared[83] = true;
			cached[83] = true;
			// Space-before 84 and space-after 85 carry allowsInherit only, as do space-end 88 and
			// space-start 89.
			nameToId["space-before"] = (short)84;
			names[84] = "space-before";
			allowsInherit[84] = true;
			nameToId["space-after"] = (short)85;
			names[85] = "space-after";
			allowsInherit[85] = true;
			// Start-indent and end-indent carry inherited, allowsInherit, shared and cached. Their
			// ids sit between the space ids, so ids are not grouped strictly by name.
			nameToId["start-indent"] = (short)86;
			names[86] = "start-indent";
			inherited[86] = true;
			allowsInherit[86] = true;
			shared[86] = true;
			cached[86] = true;
			nameToId["end-indent"] = (short)87;
			names[87] = "end-indent";
			inherited[87] = true;
			allowsInherit[87] = true;
			shared[87] = true;
			cached[87] = true;
			nameToId["space-end"] = (short)88;
			names[88] = "space-end";
			allowsInherit[88] = true;
			nameToId["space-start"] = (short)89;
			names[89] = "space-start";
			allowsInherit[89] = true;
			// Relative-position 90 uses the allowsInherit, shared and cached pattern. Its relative
			// flag is false, as it is for every id outside 32 to 43 and 56 to 59, whatever the
			// name says.
			nameToId["relative-position"] = (short)90;
			names[90] = "relative-position";
			allowsInherit[90] = true;
			shared[90] = true;
			cached[90] = true;
			// Alignment ids 91 to 93 and 95 are shared and cached with no inheritance flag.
			// Display-align 94 between them is inherited and allowsInherit as well.
			nameToId["alignment-adjust"] = (short)91;
			names[91] = "alignment-adjust";
			shared[91] = true;
			cached[91] = true;
			nameToId["alignment-baseline"] = (short)92;
			names[92] = "alignment-baseline";
			shared[92] = true;
			cached[92] = true;
			nameToId["baseline-shift"] = (short)93;
			names[93] = "baseline-shift";
			shared[93] = true;
			cached[93] = true;
			nameToId["display-align"] = (short)94;
			names[94] = "display-align";
			inherited[94] = true;
			allowsInherit[94] = true;
			shared[94] = true;
			cached[94] = true;
			nameToId["dominant-baseline"] = (short)95;
			names[95] = "dominant-baseline";
			shared[95] = true;
			cached[95] = true;
			// Relative-align 96 is cached only, and its relative flag is false like that of
			// relative-position.
			nameToId["relative-align"] = (short)96;
			names[96] = "relative-align";
			cached[96] = true;
			// Block-progression-dimension 97 gets a name and no flags. Content-height 98 and
			// content-width 99 are shared and cached. Inline-progression-dimension 100 is shared
			// only.
			nameToId["block-progression-dimension"] = (short)97;
			names[97] = "block-progression-dimension";
			nameToId["content-height"] = (short)98;
			names[98] = "content-height";
			shared[98] = true;
			cached[98] = true;
			nameToId["content-width"] = (short)99;
			names[99] = "content-width";
			shared[99] = true;
			cached[99] = true;
			nameToId["inline-progression-dimension"] = (short)100;
			names[100] = "inline-progression-dimension";
			shared[100] = true;
			// Scaling and scaling-method carry allowsInherit, shared and cached.
			nameToId["scaling"] = (short)101;
			names[101] = "scaling";
			allowsInherit[101] = true;
			shared[101] = true;
			cached[101] = true;
			nameToId["scaling-method"] = (short)102;
			names[102] = "scaling-method";
			allowsInherit[102] = true;
			shared[102] = true;
			cached[102] = true;
			// From 103 to 114 the text and line ids are inherited and allowsInherit.
			// Hyphenation-keep 103 lacks cached, and line-height 105 and
			// line-height-shift-adjustment 106 lack shared.
			nameToId["hyphenation-keep"] = (short)103;
			names[103] = "hyphenation-keep";
			inherited[103] = true;
			allowsInherit[103] = true;
			shared[103] = true;
			nameToId["last-line-end-indent"] = (short)104;
			names[104] = "last-line-end-indent";
			inherited[104] = true;
			allowsInherit[104] = true;
			shared[104] = true;
			cached[104] = true;
			nameToId["line-height"] = (short)105;
			names[105] = "line-height";
			inherited[105] = true;
			allowsInherit[105] = true;
			cached[105] = true;
			nameToId["line-height-shift-adjustment"] = (short)106;
			names[106] = "line-height-shift-adjustment";
			inherited[106] = true;
			allowsInherit[106] = true;
			cached[106] = true;
			nameToId["line-stacking-strategy"] = (short)107;
			names[107] = "line-stacking-strategy";
			inherited[107] = true;
			allowsInherit[107] = true;
			shared[107] = true;
			cached[107] = true;
			nameToId["linefeed-treatment"] = (short)108;
			names[108] = "linefeed-treatment";
			inherited[108] = true;
			allowsInherit[108] = true;
			shared[108] = true;
			cached[108] = true;
			nameToId["white-space-treatment"] = (short)109;
			names[109] = "white-space-treatment";
			inherited[109] = true;
			allowsInherit[109] = true;
			shared[109] = true;
			cached[109] = true;
			nameToId["text-align"] = (short)110;
			names[110] = "text-align";
			inherited[110] = true;
			allowsInherit[110] = true;
			shared[110] = true;
			cached[110] = true;
			nameToId["text-align-last"] = (short)111;
			names[111] = "text-align-last";
			inherited[111] = true;
			allowsInherit[111] = true;
			shared[111] = true;
			cached[111] = true;
			nameToId["text-indent"] = (short)112;
			names[112] = "text-indent";
			inherited[112] = true;
			allowsInherit[112] = true;
			shared[112] = true;
			cached[112] = true;
			nameToId["white-space-collapse"] = (short)113;
			names[113] = "white-space-collapse";
			inherited[113] = true;
			allowsInherit[113] = true;
			shared[113] = true;
			cached[113] = true;
			nameToId["wrap-option"] = (short)114;
			names[114] = "wrap-option";
			inherited[114] = true;
			allowsInherit[114] = true;
			shared[114] = true;
			cached[114] = true;
			// Character 115 is cached only. Letter-spacing 116 carries inherited, allowsInherit,
			// shared and cached.
			nameToId["character"] = (short)115;
			names[115] = "character";
			cached[115] = true;
			nameToId["letter-spacing"] = (short)116;
			names[116] = "letter-spacing";
			inherited[116] = true;
			allowsInherit[116] = true;
			shared[116] = true;
			cached[116] = true;
			// Suppress-at-line-break is allowsInherit and shared, without cached.
			nameToId["suppress-at-line-break"] = (short)117;
			names[117] = "suppress-at-line-break";
			allowsInherit[117] = true;
			shared[117] = true;
			// The three text-decoration ids 118 to 120 share the full inherited, allowsInherit,
			// shared and cached pattern.
			nameToId["text-decoration-underline"] = (short)118;
			names[118] = "text-decoration-underline";
			inherited[118] = true;
			allowsInherit[118] = true;
			shared[118] = true;
			cached[118] = true;
			nameToId["text-decoration-overline"] = (short)119;
			names[119] = "text-decoration-overline";
			inherited[119] = true;
			allowsInherit[119] = true;
			shared[119] = true;
			cached[119] = true;
			nameToId["text-decoration-line-through"] = (short)120;
			names[120] = "text-decoration-line-through";
			inherited[120] = true;
			allowsInherit[120] = true;
			shared[120] = true;
			cached[120] = true;
			// Text-shadow 121 is shared only. Text-transform 122 is inherited, shared and cached
			// but not allowsInherit.
			nameToId["text-shadow"] = (short)121;
			names[121] = "text-shadow";
			shared[121] = true;
			nameToId["text-transform"] = (short)122;
			names[122] = "text-transform";
			inherited[122] = true;
			shared[122] = true;
			cached[122] = true;
			// Treat-as-word-space 123 has a name only. Word-spacing 124 is inherited,
			// allowsInherit and shared but, unlike letter-spacing 116, not cached.
			nameToId["treat-as-word-space"] = (short)123;
			names[123] = "treat-as-word-space";
			nameToId["word-spacing"] = (short)124;
			names[124] = "word-spacing";
			inherited[124] = true;
			allowsInherit[124] = true;
			shared[124] = true;
			// Color 125 is inherited, allowsInherit and cached but not shared. Color-profile-name
			// 126 is allowsInherit only, and rendering-intent 127 has no flags.
			nameToId["color"] = (short)125;
			names[125] = "color";
			inherited[125] = true;
			allowsInherit[125] = true;
			cached[125] = true;
			nameToId["color-profile-name"] = (short)126;
			names[126] = "color-profile-name";
			allowsInherit[126] = true;
			nameToId["rendering-intent"] = (short)127;
			names[127] = "rendering-intent";
			// Clear 128 and float 129 are cached only. Intrusion-displace 130 adds inherited and
			// allowsInherit.
			nameToId["clear"] = (short)128;
			names[128] = "clear";
			cached[128] = true;
			nameToId["float"] = (short)129;
			names[129] = "float";
			cached[129] = true;
			nameToId["intrusion-displace"] = (short)130;
			names[130] = "intrusion-displace";
			inherited[130] = true;
			allowsInherit[130] = true;
			cached[130] = true;
			// Break-after and break-before are allowsInherit, shared and cached. Keep-together 133
			// is inherited, allowsInherit and shared, and the keep-with ids 134 and 135 are
			// allowsInherit and shared.
			nameToId["break-after"] = (short)131;
			names[131] = "break-after";
			allowsInherit[131] = true;
			shared[131] = true;
			cached[131] = true;
			nameToId["break-before"] = (short)132;
			names[132] = "break-before";
			allowsInherit[132] = true;
			shared[132] = true;
			cached[132] = true;
			nameToId["keep-together"] = (short)133;
			names[133] = "keep-together";
			inherited[133] = true;
			allowsInherit[133] = true;
			shared[133] = true;
			nameToId["keep-with-next"] = (short)134;
			names[134] = "keep-with-next";
			allowsInherit[134] = true;
			shared[134] = true;
			nameToId["keep-with-previous"] = (short)135;
			names[135] = "keep-with-previous";
			allowsInherit[135] = true;
			shared[135] = true;
			// Orphans 136 and widows 137 carry inherited, allowsInherit, shared and cached.
			nameToId["orphans"] = (short)136;
			names[136] = "orphans";
			inherited[136] = true;
			allowsInherit[136] = true;
			shared[136] = true;
			cached[136] = true;
			nameToId["widows"] = (short)137;
			names[137] = "widows";
			inherited[137] = true;
			allowsInherit[137] = true;
			shared[137] = true;
			cached[137] = true;
			// Clip and overflow are cached only. Reference-orientation 140 is allowsInherit and
			// cached.
			nameToId["clip"] = (short)138;
			names[138] = "clip";
			cached[138] = true;
			nameToId["overflow"] = (short)139;
			names[139] = "overflow";
			cached[139] = true;
			nameToId["reference-orientation"] = (short)140;
			names[140] = "reference-orientation";
			allowsInherit[140] = true;
			cached[140] = true;
			// Span 141, leader-alignment 142, leader-pattern 143 and rule-style 146 carry
			// allowsInherit, shared and cached. Leader-pattern-width and leader-length lack
			// shared. Rule-thickness 147 is inherited, shared and cached without allowsInherit.
			nameToId["span"] = (short)141;
			names[141] = "span";
			allowsInherit[141] = true;
			shared[141] = true;
			cached[141] = true;
			nameToId["leader-alignment"] = (short)142;
			names[142] = "leader-alignment";
			allowsInherit[142] = true;
			shared[142] = true;
			cached[142] = true;
			nameToId["leader-pattern"] = (short)143;
			names[143] = "leader-pattern";
			allowsInherit[143] = true;
			shared[143] = true;
			cached[143] = true;
			nameToId["leader-pattern-width"] = (short)144;
			names[144] = "leader-pattern-width";
			allowsInherit[144] = true;
			cached[144] = true;
			nameToId["leader-length"] = (short)145;
			names[145] = "leader-length";
			allowsInherit[145] = true;
			cached[145] = true;
			nameToId["rule-style"] = (short)146;
			names[146] = "rule-style";
			allowsInherit[146] = true;
			shared[146] = true;
			cached[146] = true;
			nameToId["rule-thickness"] = (short)147;
			names[147] = "rule-thickness";
			inherited[147] = true;
			shared[147] = true;
			cached[147] = true;
			// The ids 148 to 161 mostly get a name only. Show-destination 156 and starting-state
			// 157 are cached, and 153 and 154 carry the flags set below.
			nameToId["active-state"] = (short)148;
			names[148] = "active-state";
			nameToId["auto-restore"] = (short)149;
			names[149] = "auto-restore";
			nameToId["case-name"] = (short)150;
			names[150] = "case-name";
			nameToId["case-title"] = (short)151;
			names[151] = "case-title";
			nameToId["destination-placement-offset"] = (short)152;
			names[152] = "destination-placement-offset";
			// External-destination 153 is inherited and appendEvenIfNotInherited, with no
			// allowsInherit, shared or cached. Internal-destination 154 has the same two flags
			// plus cached.
			nameToId["external-destination"] = (short)153;
			names[153] = "external-destination";
			inherited[153] = true;
			// This is the first of the three ids that set appendEvenIfNotInherited; the others are
			// 154 and 216.
			appendEvenIfNotInherited[153] = true;
			nameToId["internal-destination"] = (short)154;
			names[154] = "internal-destination";
			inherited[154] = true;
			appendEvenIfNotInherited[154] = true;
			cached[154] = true;
			nameToId["indicate-destination"] = (short)155;
			names[155] = "indicate-destination";
			nameToId["show-destination"] = (short)156;
			names[156] = "show-destination";
			cached[156] = true;
			nameToId["starting-state"] = (short)157;
			names[157] = "starting-state";
			cached[157] = true;
			nameToId["switch-to"] = (short)158;
			names[158] = "switch-to";
			nameToId["target-presentation-context"] = (short)159;
			names[159] = "target-presentation-context";
			nameToId["target-processing-context"] = (short)160;
			names[160] = "target-processing-context";
			nameToId["target-stylesheet"] = (short)161;
			names[161] = "target-stylesheet";
			// Marker and retrieve ids 162 to 167 are all shared. The two within-table ids, 166 and
			// 167, are the ones without cached.
			nameToId["marker-class-name"] = (short)162;
			names[162] = "marker-class-name";
			shared[162] = true;
			cached[162] = true;
			nameToId["retrieve-class-name"] = (short)163;
			names[163] = "retrieve-class-name";
			shared[163] = true;
			cached[163] = true;
			nameToId["retrieve-position"] = (short)164;
			names[164] = "retrieve-position";
			shared[164] = true;
			cached[164] = true;
			nameToId["retrieve-boundary"] = (short)165;
			names[165] = "retrieve-boundary";
			shared[165] = true;
			cached[165] = true;
			nameToId["retrieve-position-within-table"] = (short)166;
			names[166] = "retrieve-position-within-table";
			shared[166] = true;
			nameToId["retrieve-boundary-within-table"] = (short)167;
			names[167] = "retrieve-boundary-within-table";
			shared[167] = true;
			// Format 168 is shared and cached. Grouping-separator, grouping-size and letter-value
			// are shared only.
			nameToId["format"] = (short)168;
			names[168] = "format";
			shared[168] = true;
			cached[168] = true;
			nameToId["grouping-separator"] = (short)169;
			names[169] = "grouping-separator";
			shared[169] = true;
			nameToId["grouping-size"] = (short)170;
			names[170] = "grouping-size";
			shared[170] = true;
			nameToId["letter-value"] = (short)171;
			names[171] = "letter-value";
			shared[171] = true;
			// Ids 172 to 189 are all shared, and all are cached except media-usage 183. All carry
			// allowsInherit except flow-name 177, master-name 180, master-reference 181,
			// media-usage 183 and region-name 189.
			nameToId["blank-or-not-blank"] = (short)172;
			names[172] = "blank-or-not-blank";
			allowsInherit[172] = true;
			shared[172] = true;
			cached[172] = true;
			nameToId["column-count"] = (short)173;
			names[173] = "column-count";
			allowsInherit[173] = true;
			shared[173] = true;
			cached[173] = true;
			nameToId["column-gap"] = (short)174;
			names[174] = "column-gap";
			allowsInherit[174] = true;
			shared[174] = true;
			cached[174] = true;
			nameToId["extent"] = (short)175;
			names[175] = "extent";
			allowsInherit[175] = true;
			shared[175] = true;
			cached[175] = true;
			nameToId["distance"] = (short)176;
			names[176] = "distance";
			allowsInherit[176] = true;
			shared[176] = true;
			cached[176] = true;
			nameToId["flow-name"] = (short)177;
			names[177] = "flow-name";
			shared[177] = true;
			cached[177] = true;
			nameToId["force-page-count"] = (short)178;
			names[178] = "force-page-count";
			allowsInherit[178] = true;
			shared[178] = true;
			cached[178] = true;
			nameToId["initial-page-number"] = (short)179;
			names[179] = "initial-page-number";
			allowsInherit[179] = true;
			shared[179] = true;
			cached[179] = true;
			nameToId["master-name"] = (short)180;
			names[180] = "master-name";
			shared[180] = true;
			cached[180] = true;
			nameToId["master-reference"] = (short)181;
			names[181] = "master-reference";
			shared[181] = true;
			cached[181] = true;
			nameToId["maximum-repeats"] = (short)182;
			names[182] = "maximum-repeats";
			allowsInherit[182] = true;
			shared[182] = true;
			cached[182] = true;
			nameToId["media-usage"] = (short)183;
			names[183] = "media-usage";
			shared[183] = true;
			nameToId["odd-or-even"] = (short)184;
			names[184] = "odd-or-even";
			allowsInherit[184] = true;
			shared[184] = true;
			cached[184] = true;
			nameToId["page-height"] = (short)185;
			names[185] = "page-height";
			allowsInherit[185] = true;
			shared[185] = true;
			cached[185] = true;
			nameToId["page-position"] = (short)186;
			names[186] = "page-position";
			allowsInherit[186] = true;
			shared[186] = true;
			cached[186] = true;
			nameToId["page-width"] = (short)187;
			names[187] = "page-width";
			allowsInherit[187] = true;
			shared[187] = true;
			cached[187] = true;
			nameToId["precedence"] = (short)188;
			names[188] = "precedence";
			allowsInherit[188] = true;
			shared[188] = true;
			cached[188] = true;
			nameToId["region-name"] = (short)189;
			names[189] = "region-name";
			shared[189] = true;
			cached[189] = true;
			// The table ids begin here. Precedence ids 190, 191 and 195 have no flags, while
			// border-end-precedence 193 is shared. Border-collapse 192 and border-separation 194
			// are inherited and shared without allowsInherit, and only 192 is cached.
			nameToId["border-after-precedence"] = (short)190;
			names[190] = "border-after-precedence";
			nameToId["border-before-precedence"] = (short)191;
			names[191] = "border-before-precedence";
			nameToId["border-collapse"] = (short)192;
			names[192] = "border-collapse";
			inherited[192] = true;
			shared[192] = true;
			cached[192] = true;
			nameToId["border-end-precedence"] = (short)193;
			names[193] = "border-end-precedence";
			shared[193] = true;
			nameToId["border-separation"] = (short)194;
			names[194] = "border-separation";
			inherited[194] = true;
			shared[194] = true;
			nameToId["border-start-precedence"] = (short)195;
			names[195] = "border-start-precedence";
			// Caption-side 196 carries inherited, allowsInherit, shared and cached. Column-number
			// 197 and column-width 198 are cached only, and empty-cells 199 has none.
			nameToId["caption-side"] = (short)196;
			names[196] = "caption-side";
			inherited[196] = true;
			allowsInherit[196] = true;
			shared[196] = true;
			cached[196] = true;
			nameToId["column-number"] = (short)197;
			names[197] = "column-number";
			cached[197] = true;
			nameToId["column-width"] = (short)198;
			names[198] = "column-width";
			cached[198] = true;
			nameToId["empty-cells"] = (short)199;
			names[199] = "empty-cells";
			// Ids 200 to 207 are all shared, and starts-row 203 is the one without cached.
			nameToId["ends-row"] = (short)200;
			names[200] = "ends-row";
			shared[200] = true;
			cached[200] = true;
			nameToId["number-columns-repeated"] = (short)201;
			names[201] = "number-columns-repeated";
			shared[201] = true;
			cached[201] = true;
			nameToId["number-columns-spanned"] = (short)202;
			names[202] = "number-columns-spanned";
			shared[202] = true;
			cached[202] = true;
			nameToId["starts-row"] = (short)203;
			names[203] = "starts-row";
			shared[203] = true;
			nameToId["number-rows-spanned"] = (short)204;
			names[204] = "number-rows-spanned";
			shared[204] = true;
			cached[204] = true;
			nameToId["table-layout"] = (short)205;
			names[205] = "table-layout";
			shared[205] = true;
			cached[205] = true;
			nameToId["table-omit-footer-at-break"] = (short)206;
			names[206] = "table-omit-footer-at-break";
			shared[206] = true;
			cached[206] = true;
			nameToId["table-omit-header-at-break"] = (short)207;
			names[207] = "table-omit-header-at-break";
			shared[207] = true;
			cached[207] = true;
			// Direction 208 and unicode-bidi 213 are shared and cached. The glyph-orientation ids
			// 209 and 210 are shared only, and text-altitude 211 and text-depth 212 are
			// allowsInherit only. Writing-mode 214 is inherited, shared and cached but not
			// allowsInherit.
			nameToId["direction"] = (short)208;
			names[208] = "direction";
			shared[208] = true;
			cached[208] = true;
			nameToId["glyph-orientation-horizontal"] = (short)209;
			names[209] = "glyph-orientation-horizontal";
			shared[209] = true;
			nameToId["glyph-orientation-vertical"] = (short)210;
			names[210] = "glyph-orientation-vertical";
			shared[210] = true;
			nameToId["text-altitude"] = (short)211;
			names[211] = "text-altitude";
			allowsInherit[211] = true;
			nameToId["text-depth"] = (short)212;
			names[212] = "text-depth";
			allowsInherit[212] = true;
			nameToId["unicode-bidi"] = (short)213;
			names[213] = "unicode-bidi";
			shared[213] = true;
			cached[213] = true;
			nameToId["writing-mode"] = (short)214;
			names[214] = "writing-mode";
			inherited[214] = true;
			shared[214] = true;
			cached[214] = true;
			// Content-type 215 is shared only.
			nameToId["content-type"] = (short)215;
			names[215] = "content-type";
			shared[215] = true;
			// Id 216 is cached and appendEvenIfNotInherited. Of the three ids with that flag, it
			// is the only one not marked inherited.
			nameToId["id"] = (short)216;
			names[216] = "id";
			// This is the last appendEvenIfNotInherited assignment; every other slot of that array
			// stays false.
			appendEvenIfNotInherited[216] = true;
			cached[216] = true;
			// Provisional-label-separation 217 and provisional-distance-between-starts 218 are
			// shared and cached, and 218 is also inherited. Ref-id 219 is allowsInherit only.
			nameToId["provisional-label-separation"] = (short)217;
			names[217] = "provisional-label-separation";
			allowsInherit[217] = true;
			shared[217] = true;
			cached[217] = true;
			nameToId["provisional-distance-between-starts"] = (short)218;
			names[218] = "provisional-distance-between-starts";
			inherited[218] = true;
			allowsInherit[218] = true;
			shared[218] = true;
			cached[218] = true;
			nameToId["ref-id"] = (short)219;
			names[219] = "ref-id";
			allowsInherit[219] = true;
			// Score-spaces 220 and visibility 222 are inherited, allowsInherit and shared. Src 221
			// is allowsInherit only, and z-index 223 is allowsInherit, shared and cached.
			nameToId["score-spaces"] = (short)220;
			names[220] = "score-spaces";
			inherited[220] = true;
			allowsInherit[220] = true;
			shared[220] = true;
			nameToId["src"] = (short)221;
			names[221] = "src";
			allowsInherit[221] = true;
			nameToId["visibility"] = (short)222;
			names[222] = "visibility";
			inherited[222] = true;
			allowsInherit[222] = true;
			shared[222] = true;
			nameToId["z-index"] = (short)223;
			names[223] = "z-index";
			allowsInherit[223] = true;
			shared[223] = true;
			cached[223] = true;
			// Among the index ids 224 to 230, index-class and page-number-treatment have no flags,
			// and index-key and ref-index-key are cached. The three merge ids 228 to 230 are
			// allowsInherit, shared and cached.
			nameToId["index-class"] = (short)224;
			names[224] = "index-class";
			nameToId["index-key"] = (short)225;
			names[225] = "index-key";
			cached[225] = true;
			nameToId["ref-index-key"] = (short)226;
			names[226] = "ref-index-key";
			cached[226] = true;
			nameToId["page-number-treatment"] = (short)227;
			names[227] = "page-number-treatment";
			nameToId["merge-pages-across-index-key-references"] = (short)228;
			names[228] = "merge-pages-across-index-key-references";
			allowsInherit[228] = true;
			shared[228] = true;
			cached[228] = true;
			nameToId["merge-sequential-page-numbers"] = (short)229;
			names[229] = "merge-sequential-page-numbers";
			allowsInherit[229] = true;
			shared[229] = true;
			cached[229] = true;
			nameToId["merge-ranges-across-index-key-references"] = (short)230;
			names[230] = "merge-ranges-across-index-key-references";
			allowsInherit[230] = true;
			shared[230] = true;
			cached[230] = true;
			// Ids jump from 230 to 253 here. For 231 to 252 the names stay null, nameToId has no
			// key, and populateSharedProperties makes no call.
			nameToId["space-minimum"] = (short)253;
			names[253] = "space-minimum";
			cached[253] = true;
			nameToId["space-maximum"] = (short)254;
			names[254] = "space-maximum";
			cached[254] = true;
			nameToId["space-optimum"] = (short)255;
			names[255] = "space-optimum";
			cached[255] = true;
			// Space-minimum through space-retain, 253 to 256, are cached only.
			nameToId["space-retain"] = (short)256;
			names[256] = "space-retain";
			cached[256] = true;
			// From 257 to 260 each id is shared only.
			nameToId["space-precedence"] = (short)257;
			names[257] = "space-precedence";
			shared[257] = true;
			nameToId["length-conditional-conditionality"] = (short)258;
			names[258] = "length-conditional-conditionality";
			shared[258] = true;
			nameToId["inline-progression-direction"] = (short)259;
			names[259] = "inline-progression-direction";
			shared[259] = true;
			nameToId["block-progression-direction"] = (short)260;
			names[260] = "block-progression-direction";
			shared[260] = true;
			// Hyperlinknumber 261 is marked inherited and nothing else. Its constructor entry
			// comes from the special namespace, not the generated one, and it is the only id with
			// a constructor entry that populateSharedProperties skips.
			nameToId["hyperlinknumber"] = (short)261;
			names[261] = "hyperlinknumber";
			inherited[261] = true;
			// Ids 262 to 271 carry no flags except title 265, which is cached.
			nameToId["subject"] = (short)262;
			names[262] = "subject";
			nameToId["author"] = (short)263;
			names[263] = "author";
			nameToId["keywords"] = (short)264;
			names[264] = "keywords";
			nameToId["title"] = (short)265;
			names[265] = "title";
			cached[265] = true;
			nameToId["creator"] = (short)266;
			names[266] = "creator";
			nameToId["page-mode"] = (short)267;
			names[267] = "page-mode";
			nameToId["dpi"] = (short)268;
			names[268] = "dpi";
			nameToId["description"] = (short)269;
			names[269] = "description";
			nameToId["mime-type"] = (short)270;
			names[270] = "mime-type";
			nameToId["open"] = (short)271;
			names[271] = "open";
			// Kern 272 is inherited only, with no allowsInherit.
			nameToId["kern"] = (short)272;
			names[272] = "kern";
			inherited[272] = true;
			// The counter ids 273 to 276 are cached only.
			nameToId["counter-name"] = (short)273;
			names[273] = "counter-name";
			cached[273] = true;
			nameToId["counter-post-increment"] = (short)274;
			names[274] = "counter-post-increment";
			cached[274] = true;
			nameToId["counter-pre-increment"] = (short)275;
			names[275] = "counter-pre-increment";
			cached[275] = true;
			nameToId["counter-initial-value"] = (short)276;
			names[276] = "counter-initial-value";
			cached[276] = true;
			// Ids 277 to 287 are registered by name only. They have no flags, and neither the
			// _constructors block nor populateSharedProperties assigns them, so their constructor
			// and shared slots stay null.
			nameToId["underline-score-color"] = (short)277;
			names[277] = "underline-score-color";
			nameToId["overline-score-color"] = (short)278;
			names[278] = "overline-score-color";
			nameToId["through-score-color"] = (short)279;
			names[279] = "through-score-color";
			nameToId["within-column"] = (short)280;
			names[280] = "within-column";
			nameToId["within-page"] = (short)281;
			names[281] = "within-page";
			nameToId["within-line"] = (short)282;
			names[282] = "within-line";
			nameToId["minimum"] = (short)283;
			names[283] = "minimum";
			nameToId["maximum"] = (short)284;
			names[284] = "maximum";
			nameToId["optimum"] = (short)285;
			names[285] = "optimum";
			nameToId["conditionality"] = (short)286;
			names[286] = "conditionality";
			nameToId["length"] = (short)287;
			names[287] = "length";
			// Range ids 288 to 290, and the ids 291 to 293 that follow, have names and constructor
			// entries but no flags.
			nameToId["range-minimum"] = (short)288;
			names[288] = "range-minimum";
			nameToId["range-maximum"] = (short)289;
			names[289] = "range-maximum";
			nameToId["range-optimum"] = (short)290;
			names[290] = "range-optimum";
			nameToId["bsep-block-progression-direction"] = (short)291;
			names[291] = "bsep-block-progression-direction";
			nameToId["bsep-inline-progression-direction"] = (short)292;
			names[292] = "bsep-inline-progression-direction";
			nameToId["ibex-warning-on-overflow"] = (short)293;
			names[293] = "ibex-warning-on-overflow";
			// Flow-map and region reference ids 294 to 297 are shared and cached.
			nameToId["flow-map-name"] = (short)294;
			names[294] = "flow-map-name";
			shared[294] = true;
			cached[294] = true;
			nameToId["flow-name-reference"] = (short)295;
			names[295] = "flow-name-reference";
			shared[295] = true;
			cached[295] = true;
			nameToId["flow-map-reference"] = (short)296;
			names[296] = "flow-map-reference";
			shared[296] = true;
			cached[296] = true;
			nameToId["region-name-reference"] = (short)297;
			names[297] = "region-name-reference";
			shared[297] = true;
			cached[297] = true;
			// The names from here to 314 keep a colon in the string key, while the matching class
			// names use an underscore in that place, so a name lookup must use the colon form.
			// Bleed ids 298 to 301 are allowsInherit and shared.
			nameToId["ibex:bleed-top-width"] = (short)298;
			names[298] = "ibex:bleed-top-width";
			allowsInherit[298] = true;
			shared[298] = true;
			nameToId["ibex:bleed-left-width"] = (short)299;
			names[299] = "ibex:bleed-left-width";
			allowsInherit[299] = true;
			shared[299] = true;
			nameToId["ibex:bleed-bottom-width"] = (short)300;
			names[300] = "ibex:bleed-bottom-width";
			allowsInherit[300] = true;
			shared[300] = true;
			nameToId["ibex:bleed-right-width"] = (short)301;
			names[301] = "ibex:bleed-right-width";
			allowsInherit[301] = true;
			shared[301] = true;
			// Id 302 is skipped between the bleed and trim ids and stays unassigned in every
			// table. Trim ids 303 to 306 use the same allowsInherit and shared pattern as the
			// bleed ids.
			nameToId["ibex:trim-top-width"] = (short)303;
			names[303] = "ibex:trim-top-width";
			allowsInherit[303] = true;
			shared[303] = true;
			nameToId["ibex:trim-left-width"] = (short)304;
			names[304] = "ibex:trim-left-width";
			allowsInherit[304] = true;
			shared[304] = true;
			nameToId["ibex:trim-bottom-width"] = (short)305;
			names[305] = "ibex:trim-bottom-width";
			allowsInherit[305] = true;
			shared[305] = true;
			nameToId["ibex:trim-right-width"] = (short)306;
			names[306] = "ibex:trim-right-width";
			allowsInherit[306] = true;
			shared[306] = true;
			// Id 307 is skipped as well. The overprint ids 308 to 310 are shared only.
			nameToId["ibex:overprint-stroking"] = (short)308;
			names[308] = "ibex:overprint-stroking";
			shared[308] = true;
			nameToId["ibex:overprint-nonstroking"] = (short)309;
			names[309] = "ibex:overprint-nonstroking";
			shared[309] = true;
			nameToId["ibex:overprint-mode"] = (short)310;
			names[310] = "ibex:overprint-mode";
			shared[310] = true;
			// The four radius ids 311 to 314 get names and constructor entries but no flags.
			nameToId["ibex:radius-top-left"] = (short)311;
			names[311] = "ibex:radius-top-left";
			nameToId["ibex:radius-top-right"] = (short)312;
			names[312] = "ibex:radius-top-right";
			nameToId["ibex:radius-bottom-left"] = (short)313;
			names[313] = "ibex:radius-bottom-left";
			nameToId["ibex:radius-bottom-right"] = (short)314;
			names[314] = "ibex:radius-bottom-right";
			// Change-bar ids 315 to 320 are all shared. Color, offset, style and width also carry
			// allowsInherit, while class 315 and placement 318 do not.
			nameToId["change-bar-class"] = (short)315;
			names[315] = "change-bar-class";
			shared[315] = true;
			nameToId["change-bar-color"] = (short)316;
			names[316] = "change-bar-color";
			allowsInherit[316] = true;
			shared[316] = true;
			nameToId["change-bar-offset"] = (short)317;
			names[317] = "change-bar-offset";
			allowsInherit[317] = true;
			shared[317] = true;
			nameToId["change-bar-placement"] = (short)318;
			names[318] = "change-bar-placement";
			shared[318] = true;
			nameToId["change-bar-style"] = (short)319;
			names[319] = "change-bar-style";
			allowsInherit[319] = true;
			shared[319] = true;
			nameToId["change-bar-width"] = (short)320;
			names[320] = "change-bar-width";
			allowsInherit[320] = true;
			shared[320] = true;
			// Ids 321 to 331 are each shared and nothing else.
			nameToId["xmp-update-creation-date"] = (short)321;
			names[321] = "xmp-update-creation-date";
			shared[321] = true;
			nameToId["xmp-update-modification-date"] = (short)322;
			names[322] = "xmp-update-modification-date";
			shared[322] = true;
			nameToId["xmp-update-producer"] = (short)323;
			names[323] = "xmp-update-producer";
			shared[323] = true;
			nameToId["hide-toolbar"] = (short)324;
			names[324] = "hide-toolbar";
			shared[324] = true;
			nameToId["hide-menubar"] = (short)325;
			names[325] = "hide-menubar";
			shared[325] = true;
			nameToId["hide-window-ui"] = (short)326;
			names[326] = "hide-window-ui";
			shared[326] = true;
			nameToId["fit-window"] = (short)327;
			names[327] = "fit-window";
			shared[327] = true;
			nameToId["center-window"] = (short)328;
			names[328] = "center-window";
			shared[328] = true;
			nameToId["display-doc-title"] = (short)329;
			names[329] = "display-doc-title";
			shared[329] = true;
			nameToId["subsample-threshold"] = (short)330;
			names[330] = "subsample-threshold";
			shared[330] = true;
			nameToId["subsample-sample-size"] = (short)331;
			names[331] = "subsample-sample-size";
			shared[331] = true;
			// Name 332 and value 333 get names only. Border-type 334 is inherited and shared
			// without allowsInherit, and marginalia-destination-area 335 has no flags.
			nameToId["name"] = (short)332;
			names[332] = "name";
			nameToId["value"] = (short)333;
			names[333] = "value";
			nameToId["border-type"] = (short)334;
			names[334] = "border-type";
			inherited[334] = true;
			shared[334] = true;
			nameToId["marginalia-destination-area"] = (short)335;
			names[335] = "marginalia-destination-area";
			// Id 336 is skipped. The four break ids 337 to 340 end the range, and 340 is the
			// largest id, which sets the array length of 341.
			nameToId["border-before-break"] = (short)337;
			names[337] = "border-before-break";
			nameToId["border-after-break"] = (short)338;
			names[338] = "border-after-break";
			nameToId["border-start-break"] = (short)339;
			names[339] = "border-start-break";
			nameToId["border-end-break"] = (short)340;
			names[340] = "border-end-break";
			// Builds the one-element parameter list that every GetConstructor call below receives.
			// Each lookup therefore asks for a public instance constructor whose only parameter is
			// a RenderingContext.
			Type[] a;
			Type[] b = new Type[1];
			// A class whose constructor takes no arguments, or more than this one, yields null
			// rather than an exception.
			b[0] = typeof(ibex4.renderer.RenderingContext);
			// The same array object is passed to every call below.
			a = b;
			// All lookups share one try block with an empty catch. If any statement throws, the
			// remaining assignments are skipped and their slots stay null, while the constructor
			// still returns normally.
			try {
				// Each entry goes to the same index as the property's names entry, so
				// _constructors[1] pairs with names[1], source-document.
				_constructors[1] = typeof(ibex4.properties.generated.SourceDocumentProperty).GetConstructor(a);
				_constructors[2] = typeof(ibex4.properties.generated.RoleProperty).GetConstructor(a);
				_constructors[3] = typeof(ibex4.properties.generated.AbsolutePositionProperty).GetConstructor(a);
				_constructors[4] = typeof(ibex4.properties.generated.TopProperty).GetConstructor(a);
				_constructors[5] = typeof(ibex4.properties.generated.RightProperty).GetConstructor(a);
				_constructors[6] = typeof(ibex4.properties.generated.BottomProperty).GetConstructor(a);
				_constructors[7] = typeof(ibex4.properties.generated.LeftProperty).GetConstructor(a);
				_constructors[8] = typeof(ibex4.properties.generated.AzimuthProperty).GetConstructor(a);
				_constructors[9] = typeof(ibex4.properties.generated.CueAfterProperty).GetConstructor(a);
				_constructors[10] = typeof(ibex4.properties.generated.CueBeforeProperty).GetConstructor(a);
				_constructors[11] = typeof(ibex4.properties.generated.ElevationProperty).GetConstructor(a);
				_constructors[12] = typeof(ibex4.properties.generated.PauseAfterProperty).GetConstructor(a);
				_constructors[13] = typeof(ibex4.properties.generated.PauseBeforeProperty).GetConstructor(a);
				_constructors[14] = typeof(ibex4.properties.generated.PitchProperty).GetConstructor(a);
				_constructors[15] = typeof(ibex4.properties.generated.PitchRangeProperty).GetConstructor(a);
				_constructors[16] = typeof(ibex4.properties.generated.PlayDuringProperty).GetConstructor(a);
				_constructors[17] = typeof(ibex4.properties.generated.RichnessProperty).GetConstructor(a);
				_constructors[18] = typeof(ibex4.properties.generated.SpeakProperty).GetConstructor(a);
				_constructors[19] = typeof(ibex4.properties.generated.SpeakHeaderProperty).GetConstructor(a);
				_constructors[20] = typeof(ibex4.properties.generated.SpeakNumeralProperty).GetConstructor(a);
				_constructors[21] = typeof(ibex4.properties.generated.SpeakPunctuationProperty).GetConstructor(a);
				_constructors[22] = typeof(ibex4.properties.generated.SpeakRateProperty).GetConstructor(a);
				_constructors[23] = typeof(ibex4.properties.generated.StressProperty).GetConstructor(a);
				_constructors[24] = typeof(ibex4.properties.generated.VoiceFamilyProperty).GetConstructor(a);
				_constructors[25] = typeof(ibex4.properties.generated.VolumeProperty).GetConstructor(a);
				_constructors[26] = typeof(ibex4.properties.generated.BackgroundAttachmentProperty).GetConstructor(a);
				_constructors[27] = typeof(ibex4.properties.generated.BackgroundColorProperty).GetConstructor(a);
				_constructors[28] = typeof(ibex4.properties.generated.BackgroundImageProperty).GetConstructor(a);
				_constructors[29] = typeof(ibex4.properties.generated.BackgroundRepeatProperty).GetConstructor(a);
				_constructors[30] = typeof(ibex4.properties.generated.BackgroundPositionHorizontalProperty).GetConstructor(a);
				_constructors[31] = typeof(ibex4.properties.generated.BackgroundPositionVerticalProperty).GetConstructor(a);
				// The relative border ids 32 to 43 each get their own class here. These are
				// separate from the classes for 44 to 55 that they map to through lrtb and rltb.
				_constructors[32] = typeof(ibex4.properties.generated.BorderBeforeColorProperty).GetConstructor(a);
				_constructors[33] = typeof(ibex4.properties.generated.BorderBeforeStyleProperty).GetConstructor(a);
				_constructors[34] = typeof(ibex4.properties.generated.BorderBeforeWidthProperty).GetConstructor(a);
				_constructors[35] = typeof(ibex4.properties.generated.BorderAfterColorProperty).GetConstructor(a);
				_constructors[36] = typeof(ibex4.properties.generated.BorderAfterStyleProperty).GetConstructor(a);
				_constructors[37] = typeof(ibex4.properties.generated.BorderAfterWidthProperty).GetConstructor(a);
				_constructors[38] = typeof(ibex4.properties.generated.BorderStartColorProperty).GetConstructor(a);
				_constructors[39] = typeof(ibex4.properties.generated.BorderStartStyleProperty).GetConstructor(a);
				_constructors[40] = typeof(ibex4.properties.generated.BorderStartWidthProperty).GetConstructor(a);
				_constructors[41] = typeof(ibex4.properties.generated.BorderEndColorProperty).GetConstructor(a);
				_constructors[42] = typeof(ibex4.properties.generated.BorderEndStyleProperty).GetConstructor(a);
				_constructors[43] = typeof(ibex4.properties.generated.BorderEndWidthProperty).GetConstructor(a);
				// The absolute border ids start here at 44; their classes follow the top, bottom,
				// left, right order of the name registration.
				_constructors[44] = typeof(ibex4.properties.generated.BorderTopColorProperty).GetConstructor(a);
				_constructors[45] = typeof(ibex4.properties.generated.BorderTopStyleProperty).GetConstructor(a);
				_constructors[46] = typeof(ibex4.properties.generated.BorderTopWidthProperty).GetConstructor(a);
				_constructors[47] = typeof(ibex4.properties.generated.BorderBottomColorProperty).GetConstructor(a);
				_constructors[48] = typeof(ibex4.properties.generated.BorderBottomStyleProperty).GetConstructor(a);
				_constructors[49] = typeof(ibex4.properties.generated.BorderBottomWidthProperty).GetConstructor(a);
				_constructors[50] = typeof(ibex4.properties.generated.BorderLeftColorProperty).GetConstructor(a);
				_constructors[51] = typeof(ibex4.properties.generated.BorderLeftStyleProperty).GetConstructor(a);
				_constructors[52] = typeof(ibex4.properties.generated.BorderLeftWidthProperty).GetConstructor(a);
				_constructors[53] = typeof(ibex4.properties.generated.BorderRightColorProperty).GetConstructor(a);
				_constructors[54] = typeof(ibex4.properties.generated.BorderRightStyleProperty).GetConstructor(a);
				_constructors[55] = typeof(ibex4.properties.generated.BorderRightWidthProperty).GetConstructor(a);
				_constructors[56] = typeof(ibex4.properties.generated.PaddingBeforeProperty).GetConstructor(a);
				_constructors[57] = typeof(ibex4.properties.generated.PaddingAfterProperty).GetConstructor(a);
				_constructors[58] = typeof(ibex4.properties.generated.PaddingStartProperty).GetConstructor(a);
				_constructors[59] = typeof(ibex4.properties.generated.PaddingEndProperty).GetConstructor(a);
				_constructors[60] = typeof(ibex4.properties.generated.PaddingTopProperty).GetConstructor(a);
				_constructors[61] = typeof(ibex4.properties.generated.PaddingBottomProperty).GetConstructor(a);
				_constructors[62] = typeof(ibex4.properties.generated.PaddingLeftProperty).GetConstructor(a);
				_constructors[63] = typeof(ibex4.properties.generated.PaddingRightProperty).GetConstructor(a);
				_constructors[64] = typeof(ibex4.properties.generated.FontFamilyProperty).GetConstructor(a);
				_constructors[65] = typeof(ibex4.properties.generated.FontSelectionStrategyProperty).GetConstructor(a);
				_constructors[66] = typeof(ibex4.properties.generated.FontSizeProperty).GetConstructor(a);
				_constructors[67] = typeof(ibex4.properties.generated.FontStretchProperty).GetConstructor(a);
				_constructors[68] = typeof(ibex4.properties.generated.FontSizeAdjustProperty).GetConstructor(a);
				_constructors[69] = typeof(ibex4.properties.generated.FontStyleProperty).GetConstructor(a);
				_constructors[70] = typeof(ibex4.properties.generated.FontVariantProperty).GetConstructor(a);
				_constructors[71] = typeof(ibex4.properties.generated.FontWeightProperty).GetConstructor(a);
				_constructors[72] = typeof(ibex4.properties.generated.CountryProperty).GetConstructor(a);
				_constructors[73] = typeof(ibex4.properties.generated.LanguageProperty).GetConstructor(a);
				_constructors[74] = typeof(ibex4.properties.generated.ScriptProperty).GetConstructor(a);
				_constructors[75] = typeof(ibex4.properties.generated.HyphenateProperty).GetConstructor(a);
				_constructors[76] = typeof(ibex4.properties.generated.HyphenationCharacterProperty).GetConstructor(a);
				_constructors[77] = typeof(ibex4.properties.generated.HyphenationPushCharacterCountProperty).GetConstructor(a);
				_constructors[78] = typeof(ibex4.properties.generated.HyphenationRemainCharacterCountProperty).GetConstructor(a);
				_constructors[79] = typeof(ibex4.properties.generated.HyphenationLadderCountProperty).GetConstructor(a);
				_constructors[80] = typeof(ibex4.properties.generated.MarginTopProperty).GetConstructor(a);
				_constructors[81] = typeof(ibex4.properties.generated.MarginBottomProperty).GetConstructor(a);
				_constructors[82] = typeof(ibex4.properties.generated.MarginLeftProperty).GetConstructor(a);
				_constructors[83] = typeof(ibex4.properties.generated.MarginRightProperty).GetConstructor(a);
				_constructors[84] = typeof(ibex4.properties.generated.SpaceBeforeProperty).GetConstructor(a);
				_constructors[85] = typeof(ibex4.properties.generated.SpaceAfterProperty).GetConstructor(a);
				_constructors[86] = typeof(ibex4.properties.generated.StartIndentProperty).GetConstructor(a);
				_constructors[87] = typeof(ibex4.properties.generated.EndIndentProperty).GetConstructor(a);
				_constructors[88] = typeof(ibex4.properties.generated.SpaceEndProperty).GetConstructor(a);
				_constructors[89] = typeof(ibex4.properties.generated.SpaceStartProperty).GetConstructor(a);
				_constructors[90] = typeof(ibex4.properties.generated.RelativePositionProperty).GetConstructor(a);
				_constructors[91] = typeof(ibex4.properties.generated.AlignmentAdjustProperty).GetConstructor(a);
				_constructors[92] = typeof(ibex4.properties.generated.AlignmentBaselineProperty).GetConstructor(a);
				_constructors[93] = typeof(ibex4.properties.generated.BaselineShiftProperty).GetConstructor(a);
				_constructors[94] = typeof(ibex4.properties.generated.DisplayAlignProperty).GetConstructor(a);
				_constructors[95] = typeof(ibex4.properties.generated.DominantBaselineProperty).GetConstructor(a);
				_constructors[96] = typeof(ibex4.properties.generated.RelativeAlignProperty).GetConstructor(a);
				_constructors[97] = typeof(ibex4.properties.generated.BlockProgressionDimensionProperty).GetConstructor(a);
				_constructors[98] = typeof(ibex4.properties.generated.ContentHeightProperty).GetConstructor(a);
				_constructors[99] = typeof(ibex4.properties.generated.ContentWidthProperty).GetConstructor(a);
				_constructors[100] = typeof(ibex4.properties.generated.InlineProgressionDimensionProperty).GetConstructor(a);
				_constructors[101] = typeof(ibex4.properties.generated.ScalingProperty).GetConstructor(a);
				_constructors[102] = typeof(ibex4.properties.generated.ScalingMethodProperty).GetConstructor(a);
				_constructors[103] = typeof(ibex4.properties.generated.HyphenationKeepProperty).GetConstructor(a);
				_constructors[104] = typeof(ibex4.properties.generated.LastLineEndIndentProperty).GetConstructor(a);
				_constructors[105] = typeof(ibex4.properties.generated.LineHeightProperty).GetConstructor(a);
				_constructors[106] = typeof(ibex4.properties.generated.LineHeightShiftAdjustmentProperty).GetConstructor(a);
				_constructors[107] = typeof(ibex4.properties.generated.LineStackingStrategyProperty).GetConstructor(a);
				_constructors[108] = typeof(ibex4.properties.generated.LinefeedTreatmentProperty).GetConstructor(a);
				_constructors[109] = typeof(ibex4.properties.generated.WhiteSpaceTreatmentProperty).GetConstructor(a);
				_constructors[110] = typeof(ibex4.properties.generated.TextAlignProperty).GetConstructor(a);
				_constructors[111] = typeof(ibex4.properties.generated.TextAlignLastProperty).GetConstructor(a);
				_constructors[112] = typeof(ibex4.properties.generated.TextIndentProperty).GetConstructor(a);
				_constructors[113] = typeof(ibex4.properties.generated.WhiteSpaceCollapseProperty).GetConstructor(a);
				_constructors[114] = typeof(ibex4.properties.generated.WrapOptionProperty).GetConstructor(a);
				_constructors[115] = typeof(ibex4.properties.generated.CharacterProperty).GetConstructor(a);
				_constructors[116] = typeof(ibex4.properties.generated.LetterSpacingProperty).GetConstructor(a);
				_constructors[117] = typeof(ibex4.properties.generated.SuppressAtLineBreakProperty).GetConstructor(a);
				_constructors[118] = typeof(ibex4.properties.generated.TextDecorationUnderlineProperty).GetConstructor(a);
				_constructors[119] = typeof(ibex4.properties.generated.TextDecorationOverlineProperty).GetConstructor(a);
				_constructors[120] = typeof(ibex4.properties.generated.TextDecorationLineThroughProperty).GetConstructor(a);
				_constructors[121] = typeof(ibex4.properties.generated.TextShadowProperty).GetConstructor(a);
				_constructors[122] = typeof(ibex4.properties.generated.TextTransformProperty).GetConstructor(a);
				_constructors[123] = typeof(ibex4.properties.generated.TreatAsWordSpaceProperty).GetConstructor(a);
				_constructors[124] = typeof(ibex4.properties.generated.WordSpacingProperty).GetConstructor(a);
				_constructors[125] = typeof(ibex4.properties.generated.ColorProperty).GetConstructor(a);
				_constructors[126] = typeof(ibex4.properties.generated.ColorProfileNameProperty).GetConstructor(a);
				_constructors[127] = typeof(ibex4.properties.generated.RenderingIntentProperty).GetConstructor(a);
				_constructors[128] = typeof(ibex4.properties.generated.ClearProperty).GetConstructor(a);
				_constructors[129] = typeof(ibex4.properties.generated.FloatProperty).GetConstructor(a);
				_constructors[130] = typeof(ibex4.properties.generated.IntrusionDisplaceProperty).GetConstructor(a);
				_constructors[131] = typeof(ibex4.properties.generated.BreakAfterProperty).GetConstructor(a);
				_constructors[132] = typeof(ibex4.properties.generated.BreakBeforeProperty).GetConstructor(a);
				_constructors[133] = typeof(ibex4.properties.generated.KeepTogetherProperty).GetConstructor(a);
				_constructors[134] = typeof(ibex4.properties.generated.KeepWithNextProperty).GetConstructor(a);
				_constructors[135] = typeof(ibex4.properties.generated.KeepWithPreviousProperty).GetConstructor(a);
				_constructors[136] = typeof(ibex4.properties.generated.OrphansProperty).GetConstructor(a);
				_constructors[137] = typeof(ibex4.properties.generated.WidowsProperty).GetConstructor(a);
				_constructors[138] = typeof(ibex4.properties.generated.ClipProperty).GetConstructor(a);
				_constructors[139] = typeof(ibex4.properties.generated.OverflowProperty).GetConstructor(a);
				_constructors[140] = typeof(ibex4.properties.generated.ReferenceOrientationProperty).GetConstructor(a);
				_constructors[141] = typeof(ibex4.properties.generated.SpanProperty).GetConstructor(a);
				_constructors[142] = typeof(ibex4.properties.generated.LeaderAlignmentProperty).GetConstructor(a);
				_constructors[143] = typeof(ibex4.properties.generated.LeaderPatternProperty).GetConstructor(a);
				_constructors[144] = typeof(ibex4.properties.generated.LeaderPatternWidthProperty).GetConstructor(a);
				_constructors[145] = typeof(ibex4.properties.generated.LeaderLengthProperty).GetConstructor(a);
				_constructors[146] = typeof(ibex4.properties.generated.RuleStyleProperty).GetConstructor(a);
				_constructors[147] = typeof(ibex4.properties.generated.RuleThicknessProperty).GetConstructor(a);
				_constructors[148] = typeof(ibex4.properties.generated.ActiveStateProperty).GetConstructor(a);
				_constructors[149] = typeof(ibex4.properties.generated.AutoRestoreProperty).GetConstructor(a);
				_constructors[150] = typeof(ibex4.properties.generated.CaseNameProperty).GetConstructor(a);
				_constructors[151] = typeof(ibex4.properties.generated.CaseTitleProperty).GetConstructor(a);
				_constructors[152] = typeof(ibex4.properties.generated.DestinationPlacementOffsetProperty).GetConstructor(a);
				_constructors[153] = typeof(ibex4.properties.generated.ExternalDestinationProperty).GetConstructor(a);
				_constructors[154] = typeof(ibex4.properties.generated.InternalDestinationProperty).GetConstructor(a);
				_constructors[155] = typeof(ibex4.properties.generated.IndicateDestinationProperty).GetConstructor(a);
				_constructors[156] = typeof(ibex4.properties.generated.ShowDestinationProperty).GetConstructor(a);
				_constructors[157] = typeof(ibex4.properties.generated.StartingStateProperty).GetConstructor(a);
				_constructors[158] = typeof(ibex4.properties.generated.SwitchToProperty).GetConstructor(a);
				_constructors[159] = typeof(ibex4.properties.generated.TargetPresentationContextProperty).GetConstructor(a);
				_constructors[160] = typeof(ibex4.properties.generated.TargetProcessingContextProperty).GetConstructor(a);
				_constructors[161] = typeof(ibex4.properties.generated.TargetStylesheetProperty).GetConstructor(a);
				_constructors[162] = typeof(ibex4.properties.generated.MarkerClassNameProperty).GetConstructor(a);
				_constructors[163] = typeof(ibex4.properties.generated.RetrieveClassNameProperty).GetConstructor(a);
				_constructors[164] = typeof(ibex4.properties.generated.RetrievePositionProperty).GetConstructor(a);
				_constructors[165] = typeof(ibex4.properties.generated.RetrieveBoundaryProperty).GetConstructor(a);
				_constructors[166] = typeof(ibex4.properties.generated.RetrievePositionWithinTableProperty).GetConstructor(a);
				_constructors[167] = typeof(ibex4.properties.generated.RetrieveBoundaryWithinTableProperty).GetConstructor(a);
				_constructors[168] = typeof(ibex4.properties.generated.FormatProperty).GetConstructor(a);
				_constructors[169] = typeof(ibex4.properties.generated.GroupingSeparatorProperty).GetConstructor(a);
				_constructors[170] = typeof(ibex4.properties.generated.GroupingSizeProperty).GetConstructor(a);
				_constructors[171] = typeof(ibex4.properties.generated.LetterValueProperty).GetConstructor(a);
				_constructors[172] = typeof(ibex4.properties.generated.BlankOrNotBlankProperty).GetConstructor(a);
				_constructors[173] = typeof(ibex4.properties.generated.ColumnCountProperty).GetConstructor(a);
				_constructors[174] = typeof(ibex4.properties.generated.ColumnGapProperty).GetConstructor(a);
				_constructors[175] = typeof(ibex4.properties.generated.ExtentProperty).GetConstructor(a);
				_constructors[176] = typeof(ibex4.properties.generated.DistanceProperty).GetConstructor(a);
				_constructors[177] = typeof(ibex4.properties.generated.FlowNameProperty).GetConstructor(a);
				_constructors[178] = typeof(ibex4.properties.generated.ForcePageCountProperty).GetConstructor(a);
				_constructors[179] = typeof(ibex4.properties.generated.InitialPageNumberProperty).GetConstructor(a);
				_constructors[180] = typeof(ibex4.properties.generated.MasterNameProperty).GetConstructor(a);
				_constructors[181] = typeof(ibex4.properties.generated.MasterReferenceProperty).GetConstructor(a);
				_constructors[182] = typeof(ibex4.properties.generated.MaximumRepeatsProperty).GetConstructor(a);
				_constructors[183] = typeof(ibex4.properties.generated.MediaUsageProperty).GetConstructor(a);
				_constructors[184] = typeof(ibex4.properties.generated.OddOrEvenProperty).GetConstructor(a);
				_constructors[185] = typeof(ibex4.properties.generated.PageHeightProperty).GetConstructor(a);
				_constructors[186] = typeof(ibex4.properties.generated.PagePositionProperty).GetConstructor(a);
				_constructors[187] = typeof(ibex4.properties.generated.PageWidthProperty).GetConstructor(a);
				_constructors[188] = typeof(ibex4.properties.generated.PrecedenceProperty).GetConstructor(a);
				_constructors[189] = typeof(ibex4.properties.generated.RegionNameProperty).GetConstructor(a);
				_constructors[190] = typeof(ibex4.properties.generated.BorderAfterPrecedenceProperty).GetConstructor(a);
				_constructors[191] = typeof(ibex4.properties.generated.BorderBeforePrecedenceProperty).GetConstructor(a);
				_constructors[192] = typeof(ibex4.properties.generated.BorderCollapseProperty).GetConstructor(a);
				_constructors[193] = typeof(ibex4.properties.generated.BorderEndPrecedenceProperty).GetConstructor(a);
				_constructors[194] = typeof(ibex4.properties.generated.BorderSeparationProperty).GetConstructor(a);
				_constructors[195] = typeof(ibex4.properties.generated.BorderStartPrecedenceProperty).GetConstructor(a);
				_constructors[196] = typeof(ibex4.properties.generated.CaptionSideProperty).GetConstructor(a);
				_constructors[197] = typeof(ibex4.properties.generated.ColumnNumberProperty).GetConstructor(a);
				_constructors[198] = typeof(ibex4.properties.generated.ColumnWidthProperty).GetConstructor(a);
				_constructors[199] = typeof(ibex4.properties.generated.EmptyCellsProperty).GetConstructor(a);
				_constructors[200] = typeof(ibex4.properties.generated.EndsRowProperty).GetConstructor(a);
				_constructors[201] = typeof(ibex4.properties.generated.NumberColumnsRepeatedProperty).GetConstructor(a);
				_constructors[202] = typeof(ibex4.properties.generated.NumberColumnsSpannedProperty).GetConstructor(a);
				_constructors[203] = typeof(ibex4.properties.generated.StartsRowProperty).GetConstructor(a);
				_constructors[204] = typeof(ibex4.properties.generated.NumberRowsSpannedProperty).GetConstructor(a);
				_constructors[205] = typeof(ibex4.properties.generated.TableLayoutProperty).GetConstructor(a);
				_constructors[206] = typeof(ibex4.properties.generated.TableOmitFooterAtBreakProperty).GetConstructor(a);
				_constructors[207] = typeof(ibex4.properties.generated.TableOmitHeaderAtBreakProperty).GetConstructor(a);
				_constructors[208] = typeof(ibex4.properties.generated.DirectionProperty).GetConstructor(a);
				_constructors[209] = typeof(ibex4.properties.generated.GlyphOrientationHorizontalProperty).GetConstructor(a);
				_constructors[210] = typeof(ibex4.properties.generated.GlyphOrientationVerticalProperty).GetConstructor(a);
				_constructors[211] = typeof(ibex4.properties.generated.TextAltitudeProperty).GetConstructor(a);
				_constructors[212] = typeof(ibex4.properties.generated.TextDepthProperty).GetConstructor(a);
				_constructors[213] = typeof(ibex4.properties.generated.UnicodeBidiProperty).GetConstructor(a);
				_constructors[214] = typeof(ibex4.properties.generated.WritingModeProperty).GetConstructor(a);
				_constructors[215] = typeof(ibex4.properties.generated.ContentTypeProperty).GetConstructor(a);
				_constructors[216] = typeof(ibex4.properties.generated.IdProperty).GetConstructor(a);
				_constructors[217] = typeof(ibex4.properties.generated.ProvisionalLabelSeparationProperty).GetConstructor(a);
				_constructors[218] = typeof(ibex4.properties.generated.ProvisionalDistanceBetweenStartsProperty).GetConstructor(a);
				_constructors[219] = typeof(ibex4.properties.generated.RefIdProperty).GetConstructor(a);
				_constructors[220] = typeof(ibex4.properties.generated.ScoreSpacesProperty).GetConstructor(a);
				_constructors[221] = typeof(ibex4.properties.generated.SrcProperty).GetConstructor(a);
				_constructors[222] = typeof(ibex4.properties.generated.VisibilityProperty).GetConstructor(a);
				_constructors[223] = typeof(ibex4.properties.generated.ZIndexProperty).GetConstructor(a);
				_constructors[224] = typeof(ibex4.properties.generated.IndexClassProperty).GetConstructor(a);
				_constructors[225] = typeof(ibex4.properties.generated.IndexKeyProperty).GetConstructor(a);
				_constructors[226] = typeof(ibex4.properties.generated.RefIndexKeyProperty).GetConstructor(a);
				_constructors[227] = typeof(ibex4.properties.generated.PageNumberTreatmentProperty).GetConstructor(a);
				_constructors[228] = typeof(ibex4.properties.generated.MergePagesAcrossIndexKeyReferencesProperty).GetConstructor(a);
				_constructors[229] = typeof(ibex4.properties.generated.MergeSequentialPageNumbersProperty).GetConstructor(a);
				_constructors[230] = typeof(ibex4.properties.generated.MergeRangesAcrossIndexKeyReferencesProperty).GetConstructor(a);
				// After 230 the assignments resume at 253, the same gap as in the name
				// registration.
				_constructors[253] = typeof(ibex4.properties.generated.SpaceMinimumProperty).GetConstructor(a);
				_constructors[254] = typeof(ibex4.properties.generated.SpaceMaximumProperty).GetConstructor(a);
				_constructors[255] = typeof(ibex4.properties.generated.SpaceOptimumProperty).GetConstructor(a);
				_constructors[256] = typeof(ibex4.properties.generated.SpaceRetainProperty).GetConstructor(a);
				_constructors[257] = typeof(ibex4.properties.generated.SpacePrecedenceProperty).GetConstructor(a);
				_constructors[258] = typeof(ibex4.properties.generated.LengthConditionalConditionalityProperty).GetConstructor(a);
				_constructors[259] = typeof(ibex4.properties.generated.InlineProgressionDirectionProperty).GetConstructor(a);
				_constructors[260] = typeof(ibex4.properties.generated.BlockProgressionDirectionProperty).GetConstructor(a);
				// This is the single entry whose class comes from the special namespace; every
				// other class in this block comes from the generated namespace.
				_constructors[261] = typeof(ibex4.properties.special.HyperlinknumberProperty).GetConstructor(a);
				_constructors[262] = typeof(ibex4.properties.generated.SubjectProperty).GetConstructor(a);
				_constructors[263] = typeof(ibex4.properties.generated.AuthorProperty).GetConstructor(a);
				_constructors[264] = typeof(ibex4.properties.generated.KeywordsProperty).GetConstructor(a);
				_constructors[265] = typeof(ibex4.properties.generated.TitleProperty).GetConstructor(a);
				_constructors[266] = typeof(ibex4.properties.generated.CreatorProperty).GetConstructor(a);
				_constructors[267] = typeof(ibex4.properties.generated.PageModeProperty).GetConstructor(a);
				_constructors[268] = typeof(ibex4.properties.generated.DpiProperty).GetConstructor(a);
				_constructors[269] = typeof(ibex4.properties.generated.DescriptionProperty).GetConstructor(a);
				_constructors[270] = typeof(ibex4.properties.generated.MimeTypeProperty).GetConstructor(a);
				_constructors[271] = typeof(ibex4.properties.generated.OpenProperty).GetConstructor(a);
				_constructors[272] = typeof(ibex4.properties.generated.KernProperty).GetConstructor(a);
				_constructors[273] = typeof(ibex4.properties.generated.CounterNameProperty).GetConstructor(a);
				_constructors[274] = typeof(ibex4.properties.generated.CounterPostIncrementProperty).GetConstructor(a);
				_constructors[275] = typeof(ibex4.properties.generated.CounterPreIncrementProperty).GetConstructor(a);
				// This is the last assignment before the list jumps to 288, so ids 277 to 287 get
				// no constructor entry even though they have names.
				_constructors[276] = typeof(ibex4.properties.generated.CounterInitialValueProperty).GetConstructor(a);
				_constructors[288] = typeof(ibex4.properties.generated.RangeMinimumProperty).GetConstructor(a);
				_constructors[289] = typeof(ibex4.properties.generated.RangeMaximumProperty).GetConstructor(a);
				_constructors[290] = typeof(ibex4.properties.generated.RangeOptimumProperty).GetConstructor(a);
				_constructors[291] = typeof(ibex4.properties.generated.BsepBlockProgressionDirectionProperty).GetConstructor(a);
				_constructors[292] = typeof(ibex4.properties.generated.BsepInlineProgressionDirectionProperty).GetConstructor(a);
				_constructors[293] = typeof(ibex4.properties.generated.IbexWarningOnOverflowProperty).GetConstructor(a);
				_constructors[294] = typeof(ibex4.properties.generated.FlowMapNameProperty).GetConstructor(a);
				_constructors[295] = typeof(ibex4.properties.generated.FlowNameReferenceProperty).GetConstructor(a);
				_constructors[296] = typeof(ibex4.properties.generated.FlowMapReferenceProperty).GetConstructor(a);
				_constructors[297] = typeof(ibex4.properties.generated.RegionNameReferenceProperty).GetConstructor(a);
				// The classes for 298 to 314 carry an underscore-joined prefix. Ids 302 and 307
				// are skipped here, as in the name registration.
				_constructors[298] = typeof(ibex4.properties.generated.Ibex_bleedTopWidthProperty).GetConstructor(a);
				_constructors[299] = typeof(ibex4.properties.generated.Ibex_bleedLeftWidthProperty).GetConstructor(a);
				_constructors[300] = typeof(ibex4.properties.generated.Ibex_bleedBottomWidthProperty).GetConstructor(a);
				_constructors[301] = typeof(ibex4.properties.generated.Ibex_bleedRightWidthProperty).GetConstructor(a);
				_constructors[303] = typeof(ibex4.properties.generated.Ibex_trimTopWidthProperty).GetConstructor(a);
				_constructors[304] = typeof(ibex4.properties.generated.Ibex_trimLeftWidthProperty).GetConstructor(a);
				_constructors[305] = typeof(ibex4.properties.generated.Ibex_trimBottomWidthProperty).GetConstructor(a);
				_constructors[306] = typeof(ibex4.properties.generated.Ibex_trimRightWidthProperty).GetConstructor(a);
				_constructors[308] = typeof(ibex4.properties.generated.Ibex_overprintStrokingProperty).GetConstructor(a);
				_constructors[309] = typeof(ibex4.properties.generated.Ibex_overprintNonstrokingProperty).GetConstructor(a);
				_constructors[310] = typeof(ibex4.properties.generated.Ibex_overprintModeProperty).GetConstructor(a);
				_constructors[311] = typeof(ibex4.properties.generated.Ibex_radiusTopLeftProperty).GetConstructor(a);
				_constructors[312] = typeof(ibex4.properties.generated.Ibex_radiusTopRightProperty).GetConstructor(a);
				_constructors[313] = typeof(ibex4.properties.generated.Ibex_radiusBottomLeftProperty).GetConstructor(a);
				_constructors[314] = typeof(ibex4.properties.generated.Ibex_radiusBottomRightProperty).GetConstructor(a);
				_constructors[315] = typeof(ibex4.properties.generated.ChangeBarClassProperty).GetConstructor(a);
				_constructors[316] = typeof(ibex4.properties.generated.ChangeBarColorProperty).GetConstructor(a);
				_constructors[317] = typeof(ibex4.properties.generated.ChangeBarOffsetProperty).GetConstructor(a);
				_constructors[318] = typeof(ibex4.properties.generated.ChangeBarPlacementProperty).GetConstructor(a);
				_constructors[319] = typeof(ibex4.properties.generated.ChangeBarStyleProperty).GetConstructor(a);
				_constructors[320] = typeof(ibex4.properties.generated.ChangeBarWidthProperty).GetConstructor(a);
				_constructors[321] = typeof(ibex4.properties.generated.XmpUpdateCreationDateProperty).GetConstructor(a);
				_constructors[322] = typeof(ibex4.properties.generated.XmpUpdateModificationDateProperty).GetConstructor(a);
				_constructors[323] = typeof(ibex4.properties.generated.XmpUpdateProducerProperty).GetConstructor(a);
				_constructors[324] = typeof(ibex4.properties.generated.HideToolbarProperty).GetConstructor(a);
				_constructors[325] = typeof(ibex4.properties.generated.HideMenubarProperty).GetConstructor(a);
				_constructors[326] = typeof(ibex4.properties.generated.HideWindowUiProperty).GetConstructor(a);
				_constructors[327] = typeof(ibex4.properties.generated.FitWindowProperty).GetConstructor(a);
				_constructors[328] = typeof(ibex4.properties.generated.CenterWindowProperty).GetConstructor(a);
				_constructors[329] = typeof(ibex4.properties.generated.DisplayDocTitleProperty).GetConstructor(a);
				_constructors[330] = typeof(ibex4.properties.generated.SubsampleThresholdProperty).GetConstructor(a);
				_constructors[331] = typeof(ibex4.properties.generated.SubsampleSampleSizeProperty).GetConstructor(a);
				_constructors[332] = typeof(ibex4.properties.generated.NameProperty).GetConstructor(a);
				_constructors[333] = typeof(ibex4.properties.generated.ValueProperty).GetConstructor(a);
				_constructors[334] = typeof(ibex4.properties.generated.BorderTypeProperty).GetConstructor(a);
				_constructors[335] = typeof(ibex4.properties.generated.MarginaliaDestinationAreaProperty).GetConstructor(a);
				// Id 336 is skipped, and the block ends with 340, the last registered id.
				_constructors[337] = typeof(ibex4.properties.generated.BorderBeforeBreakProperty).GetConstructor(a);
				_constructors[338] = typeof(ibex4.properties.generated.BorderAfterBreakProperty).GetConstructor(a);
				_constructors[339] = typeof(ibex4.properties.generated.BorderStartBreakProperty).GetConstructor(a);
				_constructors[340] = typeof(ibex4.properties.generated.BorderEndBreakProperty).GetConstructor(a);
			}
			catch (Exception) {
			}
		}
		/// <summary>
		/// Asks the derived class for one instance per id and stores each non-null result in
		/// _sharedProperties, marked read-only. The constructor does not call it, so a caller must
		/// invoke it after construction. A second call replaces each visited slot with whatever
		/// makeSingleSharedInstance returns that time. Nothing here catches exceptions, so one
		/// thrown by makeSingleSharedInstance leaves the later ids as they were.
		/// </summary>
		public void populateSharedProperties() {
			// The result is stored before the null check, so a null return also clears whatever
			// the slot held from an earlier call.
			_sharedProperties[1] = makeSingleSharedInstance(1);
			// A derived class may return null for ids it does not share. Without this check,
			// setReadOnly would be called on null and throw NullReferenceException.
			if (_sharedProperties[1] != null) {
				// The instance is marked read-only straight after creation, before this method
				// hands control to any other code.
				_sharedProperties[1].setReadOnly(true);
			}
			// Id 2 is visited like every other id; its cached flag plays no part here.
			_sharedProperties[2] = makeSingleSharedInstance(2);
			if (_sharedProperties[2] != null) {
				_sharedProperties[2].setReadOnly(true);
			}
			_sharedProperties[3] = makeSingleSharedInstance(3);
			if (_sharedProperties[3] != null) {
				_sharedProperties[3].setReadOnly(true);
			}
			_sharedProperties[4] = makeSingleSharedInstance(4);
			if (_sharedProperties[4] != null) {
				_sharedProperties[4].setReadOnly(true);
			}
			_sharedProperties[5] = makeSingleSharedInstance(5);
			if (_sharedProperties[5] != null) {
				_sharedProperties[5].setReadOnly(true);
			}
			_sharedProperties[6] = makeSingleSharedInstance(6);
			if (_sharedProperties[6] != null) {
				_sharedProperties[6].setReadOnly(true);
			}
			_sharedProperties[7] = makeSingleSharedInstance(7);
			if (_sharedProperties[7] != null) {
				_sharedProperties[7].setReadOnly(true);
			}
			// The aural ids 8 to 25 are requested too, although none of them is marked shared; the
			// shared flag does not decide which ids this method visits.
			_sharedProperties[8] = makeSingleSharedInstance(8);
			if (_sharedProperties[8] != null) {
				_sharedProperties[8].setReadOnly(true);
			}
			_sharedProperties[9] = makeSingleSharedInstance(9);
			if (_sharedProperties[9] != null) {
				_sharedProperties[9].setReadOnly(true);
			}
			_sharedProperties[10] = makeSingleSharedInstance(10);
			if (_sharedProperties[10] != null) {
				_sharedProperties[10].setReadOnly(true);
			}
			_sharedProperties[11] = makeSingleSharedInstance(11);
			if (_sharedProperties[11] != null) {
				_sharedProperties[11].setReadOnly(true);
			}
			_sharedProperties[12] = makeSingleSharedInstance(12);
			if (_sharedProperties[12] != null) {
				_sharedProperties[12].setReadOnly(true);
			}
			_sharedProperties[13] = makeSingleSharedInstance(13);
			if (_sharedProperties[13] != null) {
				_sharedProperties[13].setReadOnly(true);
			}
			_sharedProperties[14] = makeSingleSharedInstance(14);
			if (_sharedProperties[14] != null) {
				_sharedProperties[14].setReadOnly(true);
			}
			_sharedProperties[15] = makeSingleSharedInstance(15);
			if (_sharedProperties[15] != null) {
				_sharedProperties[15].setReadOnly(true);
			}
			_sharedProperties[16] = makeSingleSharedInstance(16);
			if (_sharedProperties[16] != null) {
				_sharedProperties[16].setReadOnly(true);
			}
			_sharedProperties[17] = makeSingleSharedInstance(17);
			if (_sharedProperties[17] != null) {
				_sharedProperties[17].setReadOnly(true);
			}
			_sharedProperties[18] = makeSingleSharedInstance(18);
			if (_sharedProperties[18] != null) {
				_sharedProperties[18].setReadOnly(true);
			}
			_sharedProperties[19] = makeSingleSharedInstance(19);
			if (_sharedProperties[19] != null) {
				_sharedProperties[19].setReadOnly(true);
			}
			_sharedProperties[20] = makeSingleSharedInstance(20);
			if (_sharedProperties[20] != null) {
				_sharedProperties[20].setReadOnly(true);
			}
			_sharedProperties[21] = makeSingleSharedInstance(21);
			if (_sharedProperties[21] != null) {
				_sharedProperties[21].setReadOnly(true);
			}
			_sharedProperties[22] = makeSingleSharedInstance(22);
			if (_sharedProperties[22] != null) {
				_sharedProperties[22].setReadOnly(true);
			}
			_sharedProperties[23] = makeSingleSharedInstance(23);
			if (_sharedProperties[23] != null) {
				_sharedProperties[23].setReadOnly(true);
			}
			_sharedProperties[24] = makeSingleSharedInstance(24);
			if (_sharedProperties[24] != null) {
				_sharedProperties[24].setReadOnly(true);
			}
			_sharedProperties[25] = makeSingleSharedInstance(25);
			if (_sharedProperties[25] != null) {
				_sharedProperties[25].setReadOnly(true);
			}
			// Background-attachment 26 is visited, though it is shared without cached; neither
			// flag is read here.
			_sharedProperties[26] = makeSingleSharedInstance(26);
			if (_sharedProperties[26] != null) {
				_sharedProperties[26].setReadOnly(true);
			}
			_sharedProperties[27] = makeSingleSharedInstance(27);
			if (_sharedProperties[27] != null) {
				_sharedProperties[27].setReadOnly(true);
			}
			_sharedProperties[28] = makeSingleSharedInstance(28);
			if (_sharedProperties[28] != null) {
				_sharedProperties[28].setReadOnly(true);
			}
			_sharedProperties[29] = makeSingleSharedInstance(29);
			if (_sharedProperties[29] != null) {
				_sharedProperties[29].setReadOnly(true);
			}
			_sharedProperties[30] = makeSingleSharedInstance(30);
			if (_sharedProperties[30] != null) {
				_sharedProperties[30].setReadOnly(true);
			}
			_sharedProperties[31] = makeSingleSharedInstance(31);
			if (_sharedProperties[31] != null) {
				_sharedProperties[31].setReadOnly(true);
			}
			// Relative ids such as 32 get their own call here. Nothing in this method redirects
			// them through lrtb or rltb to the absolute ids.
			_sharedProperties[32] = makeSingleSharedInstance(32);
			if (_sharedProperties[32] != null) {
				_sharedProperties[32].setReadOnly(true);
			}
			_sharedProperties[33] = makeSingleSharedInstance(33);
			if (_sharedProperties[33] != null) {
				_sharedProperties[33].setReadOnly(true);
			}
			_sharedProperties[34] = makeSingleSharedInstance(34);
			if (_sharedProperties[34] != null) {
				_sharedProperties[34].setReadOnly(true);
			}
			_sharedProperties[35] = makeSingleSharedInstance(35);
			if (_sharedProperties[35] != null) {
				_sharedProperties[35].setReadOnly(true);
			}
			_sharedProperties[36] = makeSingleSharedInstance(36);
			if (_sharedProperties[36] != null) {
				_sharedProperties[36].setReadOnly(true);
			}
			_sharedProperties[37] = makeSingleSharedInstance(37);
			if (_sharedProperties[37] != null) {
				_sharedProperties[37].setReadOnly(true);
			}
			_sharedProperties[38] = makeSingleSharedInstance(38);
			if (_sharedProperties[38] != null) {
				_sharedProperties[38].setReadOnly(true);
			}
			_sharedProperties[39] = makeSingleSharedInstance(39);
			if (_sharedProperties[39] != null) {
				_sharedProperties[39].setReadOnly(true);
			}
			_sharedProperties[40] = makeSingleSharedInstance(40);
			if (_sharedProperties[40] != null) {
				_sharedProperties[40].setReadOnly(true);
			}
			_sharedProperties[41] = makeSingleSharedInstance(41);
			if (_sharedProperties[41] != null) {
				_sharedProperties[41].setReadOnly(true);
			}
			_sharedProperties[42] = makeSingleSharedInstance(42);
			if (_sharedProperties[42] != null) {
				_sharedProperties[42].setReadOnly(true);
			}
			_sharedProperties[43] = makeSingleSharedInstance(43);
			if (_sharedProperties[43] != null) {
				_sharedProperties[43].setReadOnly(true);
			}
			// The absolute border ids 44 to 55 are visited separately from the relative ids that
			// map to them, so each gets its own shared slot.
			_sharedProperties[44] = makeSingleSharedInstance(44);
			if (_sharedProperties[44] != null) {
				_sharedProperties[44].setReadOnly(true);
			}
			_sharedProperties[45] = makeSingleSharedInstance(45);
			if (_sharedProperties[45] != null) {
				_sharedProperties[45].setReadOnly(true);
			}
			_sharedProperties[46] = makeSingleSharedInstance(46);
			if (_sharedProperties[46] != null) {
				_sharedProperties[46].setReadOnly(true);
			}
			_sharedProperties[47] = makeSingleSharedInstance(47);
			if (_sharedProperties[47] != null) {
				_sharedProperties[47].setReadOnly(true);
			}
			_sharedProperties[48] = makeSingleSharedInstance(48);
			if (_sharedProperties[48] != null) {
				_sharedProperties[48].setReadOnly(true);
			}
			_sharedProperties[49] = makeSingleSharedInstance(49);
			if (_sharedProperties[49] != null) {
				_sharedProperties[49].setReadOnly(true);
			}
			_sharedProperties[50] = makeSingleSharedInstance(50);
			if (_sharedProperties[50] != null) {
				_sharedProperties[50].setReadOnly(true);
			}
			_sharedProperties[51] = makeSingleSharedInstance(51);
			if (_sharedProperties[51] != null) {
				_sharedProperties[51].setReadOnly(true);
			}
			_sharedProperties[52] = makeSingleSharedInstance(52);
			if (_sharedProperties[52] != null) {
				_sharedProperties[52].setReadOnly(true);
			}
			_sharedProperties[53] = makeSingleSharedInstance(53);
			if (_sharedProperties[53] != null) {
				_sharedProperties[53].setReadOnly(true);
			}
			_sharedProperties[54] = makeSingleSharedInstance(54);
			if (_sharedProperties[54] != null) {
				_sharedProperties[54].setReadOnly(true);
			}
			_sharedProperties[55] = makeSingleSharedInstance(55);
			if (_sharedProperties[55] != null) {
				_sharedProperties[55].setReadOnly(true);
			}
			// Padding 56 to 59 is handled like the relative border ids: one call per id, with no
			// remapping.
			_sharedProperties[56] = makeSingleSharedInstance(56);
			if (_sharedProperties[56] != null) {
				_sharedProperties[56].setReadOnly(true);
			}
			_sharedProperties[57] = makeSingleSharedInstance(57);
			if (_sharedProperties[57] != null) {
				_sharedProperties[57].setReadOnly(true);
			}
			_sharedProperties[58] = makeSingleSharedInstance(58);
			if (_sharedProperties[58] != null) {
				_sharedProperties[58].setReadOnly(true);
			}
			_sharedProperties[59] = makeSingleSharedInstance(59);
			if (_sharedProperties[59] != null) {
				_sharedProperties[59].setReadOnly(true);
			}
			_sharedProperties[60] = makeSingleSharedInstance(60);
			if (_sharedProperties[60] != null) {
				_sharedProperties[60].setReadOnly(true);
			}
			_sharedProperties[61] = makeSingleSharedInstance(61);
			if (_sharedProperties[61] != null) {
				_sharedProperties[61].setReadOnly(true);
			}
			_sharedProperties[62] = makeSingleSharedInstance(62);
			if (_sharedProperties[62] != null) {
				_sharedProperties[62].setReadOnly(true);
			}
			_sharedProperties[63] = makeSingleSharedInstance(63);
			if (_sharedProperties[63] != null) {
				_sharedProperties[63].setReadOnly(true);
			}
			// The inherited font ids get the same treatment as every other id; the inheritance
			// flags are not consulted here.
			_sharedProperties[64] = makeSingleSharedInstance(64);
			if (_sharedProperties[64] != null) {
				_sharedProperties[64].setReadOnly(true);
			}
			_sharedProperties[65] = makeSingleSharedInstance(65);
			if (_sharedProperties[65] != null) {
				_sharedProperties[65].setReadOnly(true);
			}
			_sharedProperties[66] = makeSingleSharedInstance(66);
			if (_sharedProperties[66] != null) {
				_sharedProperties[66].setReadOnly(true);
			}
			_sharedProperties[67] = makeSingleSharedInstance(67);
			if (_sharedProperties[67] != null) {
				_sharedProperties[67].setReadOnly(true);
			}
			_sharedProperties[68] = makeSingleSharedInstance(68);
			if (_sharedProperties[68] != null) {
				_sharedProperties[68].setReadOnly(true);
			}
			_sharedProperties[69] = makeSingleSharedInstance(69);
			if (_sharedProperties[69] != null) {
				_sharedProperties[69].setReadOnly(true);
			}
			_sharedProperties[70] = makeSingleSharedInstance(70);
			if (_sharedProperties[70] != null) {
				_sharedProperties[70].setReadOnly(true);
			}
			_sharedProperties[71] = makeSingleSharedInstance(71);
			if (_sharedProperties[71] != null) {
				_sharedProperties[71].setReadOnly(true);
			}
			_sharedProperties[72] = makeSingleSharedInstance(72);
			if (_sharedProperties[72] != null) {
				_sharedProperties[72].setReadOnly(true);
			}
			_sharedProperties[73] = makeSingleSharedInstance(73);
			if (_sharedProperties[73] != null) {
				_sharedProperties[73].setReadOnly(true);
			}
			_sharedProperties[74] = makeSingleSharedInstance(74);
			if (_sharedProperties[74] != null) {
				_sharedProperties[74].setReadOnly(true);
			}
			_sharedProperties[75] = makeSingleSharedInstance(75);
			if (_sharedProperties[75] != null) {
				_sharedProperties[75].setReadOnly(true);
			}
			_sharedProperties[76] = makeSingleSharedInstance(76);
			if (_sharedProperties[76] != null) {
				_sharedProperties[76].setReadOnly(true);
			}
			_sharedProperties[77] = makeSingleSharedInstance(77);
			if (_sharedProperties[77] != null) {
				_sharedProperties[77].setReadOnly(true);
			}
			_sharedProperties[78] = makeSingleSharedInstance(78);
			if (_sharedProperties[78] != null) {
				_sharedProperties[78].setReadOnly(true);
			}
			_sharedProperties[79] = makeSingleSharedInstance(79);
			if (_sharedProperties[79] != null) {
				_sharedProperties[79].setReadOnly(true);
			}
			_sharedProperties[80] = makeSingleSharedInstance(80);
			if (_sharedProperties[80] != null) {
				_sharedProperties[80].setReadOnly(true);
			}
			_sharedProperties[81] = makeSingleSharedInstance(81);
			if (_sharedProperties[81] != null) {
				_sharedProperties[81].setReadOnly(true);
			}
			_sharedProperties[82] = makeSingleSharedInstance(82);
			if (_sharedProperties[82] != null) {
				_sharedProperties[82].setReadOnly(true);
			}
			_sharedProperties[83] = makeSingleSharedInstance(83);
			if (_sharedProperties[83] != null) {
				_sharedProperties[83].setReadOnly(true);
			}
			_sharedProperties[84] = makeSingleSharedInstance(84);
			if (_sharedProperties[84] != null) {
				_sharedProperties[84].setReadOnly(true);
			}
			_sharedProperties[85] = makeSingleSharedInstance(85);
			if (_sharedProperties[85] != null) {
				_sharedProperties[85].setReadOnly(true);
			}
			_sharedProperties[86] = makeSingleSharedInstance(86);
			if (_sharedProperties[86] != null) {
				_sharedProperties[86].setReadOnly(true);
			}
			_sharedProperties[87] = makeSingleSharedInstance(87);
			if (_sharedProperties[87] != null) {
				_sharedProperties[87].setReadOnly(true);
			}
			_sharedProperties[88] = makeSingleSharedInstance(88);
			if (_sharedProperties[88] != null) {
				_sharedProperties[88].setReadOnly(true);
			}
			_sharedProperties[89] = makeSingleSharedInstance(89);
			if (_sharedProperties[89] != null) {
				_sharedProperties[89].setReadOnly(true);
			}
			_sharedProperties[90] = makeSingleSharedInstance(90);
			if (_sharedProperties[90] != null) {
				_sharedProperties[90].setReadOnly(true);
			}
			_sharedProperties[91] = makeSingleSharedInstance(91);
			if (_sharedProperties[91] != null) {
				_sharedProperties[91].setReadOnly(true);
			}
			_sharedProperties[92] = makeSingleSharedInstance(92);
			if (_sharedProperties[92] != null) {
				_sharedProperties[92].setReadOnly(true);
			}
			_sharedProperties[93] = makeSingleSharedInstance(93);
			if (_sharedProperties[93] != null) {
				_sharedProperties[93].setReadOnly(true);
			}
			_sharedProperties[94] = makeSingleSharedInstance(94);
			if (_sharedProperties[94] != null) {
				_sharedProperties[94].setReadOnly(true);
			}
			_sharedProperties[95] = makeSingleSharedInstance(95);
			if (_sharedProperties[95] != null) {
				_sharedProperties[95].setReadOnly(true);
			}
			_sharedProperties[96] = makeSingleSharedInstance(96);
			if (_sharedProperties[96] != null) {
				_sharedProperties[96].setReadOnly(true);
			}
			// Id 97 has no flags at all but is still passed to makeSingleSharedInstance.
			_sharedProperties[97] = makeSingleSharedInstance(97);
			if (_sharedProperties[97] != null) {
				_sharedProperties[97].setReadOnly(true);
			}
			_sharedProperties[98] = makeSingleSharedInstance(98);
			if (_sharedProperties[98] != null) {
				_sharedProperties[98].setReadOnly(true);
			}
			_sharedProperties[99] = makeSingleSharedInstance(99);
			if (_sharedProperties[99] != null) {
				_sharedProperties[99].setReadOnly(true);
			}
			_sharedProperties[100] = makeSingleSharedInstance(100);
			if (_sharedProperties[100] != null) {
				_sharedProperties[100].setReadOnly(true);
			}
			_sharedProperties[101] = makeSingleSharedInstance(101);
			if (_sharedProperties[101] != null) {
				_sharedProperties[101].setReadOnly(true);
			}
			_sharedProperties[102] = makeSingleSharedInstance(102);
			if (_sharedProperties[102] != null) {
				_sharedProperties[102].setReadOnly(true);
			}
			_sharedProperties[103] = makeSingleSharedInstance(103);
			if (_sharedProperties[103] != null) {
				_sharedProperties[103].setReadOnly(true);
			}
			_sharedProperties[104] = makeSingleSharedInstance(104);
			if (_sharedProperties[104] != null) {
				_sharedProperties[104].setReadOnly(true);
			}
			_sharedProperties[105] = makeSingleSharedInstance(105);
			if (_sharedProperties[105] != null) {
				_sharedProperties[105].setReadOnly(true);
			}
			_sharedProperties[106] = makeSingleSharedInstance(106);
			if (_sharedProperties[106] != null) {
				_sharedProperties[106].setReadOnly(true);
			}
			_sharedProperties[107] = makeSingleSharedInstance(107);
			if (_sharedProperties[107] != null) {
				_sharedProperties[107].setReadOnly(true);
			}
			_sharedProperties[108] = makeSingleSharedInstance(108);
			if (_sharedProperties[108] != null) {
				_sharedProperties[108].setReadOnly(true);
			}
			_sharedProperties[109] = makeSingleSharedInstance(109);
			if (_sharedProperties[109] != null) {
				_sharedProperties[109].setReadOnly(true);
			}
			_sharedProperties[110] = makeSingleSharedInstance(110);
			if (_sharedProperties[110] != null) {
				_sharedProperties[110].setReadOnly(true);
			}
			_sharedProperties[111] = makeSingleSharedInstance(111);
			if (_sharedProperties[111] != null) {
				_sharedProperties[111].setReadOnly(true);
			}
			_sharedProperties[112] = makeSingleSharedInstance(112);
			if (_sharedProperties[112] != null) {
				_sharedProperties[112].setReadOnly(true);
			}
			_sharedProperties[113] = makeSingleSharedInstance(113);
			if (_sharedProperties[113] != null) {
				_sharedProperties[113].setReadOnly(true);
			}
			_sharedProperties[114] = makeSingleSharedInstance(114);
			if (_sharedProperties[114] != null) {
				_sharedProperties[114].setReadOnly(true);
			}
			_sharedProperties[115] = makeSingleSharedInstance(115);
			if (_sharedProperties[115] != null) {
				_sharedProperties[115].setReadOnly(true);
			}
			_sharedProperties[116] = makeSingleSharedInstance(116);
			if (_sharedProperties[116] != null) {
				_sharedProperties[116].setReadOnly(true);
			}
			_sharedProperties[117] = makeSingleSharedInstance(117);
			if (_sharedProperties[117] != null) {
				_sharedProperties[117].setReadOnly(true);
			}
			_sharedProperties[118] = makeSingleSharedInstance(118);
			if (_sharedProperties[118] != null) {
				_sharedProperties[118].setReadOnly(true);
			}
			_sharedProperties[119] = makeSingleSharedInstance(119);
			if (_sharedProperties[119] != null) {
				_sharedProperties[119].setReadOnly(true);
			}
			_sharedProperties[120] = makeSingleSharedInstance(120);
			if (_sharedProperties[120] != null) {
				_sharedProperties[120].setReadOnly(true);
			}
			_sharedProperties[121] = makeSingleSharedInstance(121);
			if (_sharedProperties[121] != null) {
				_sharedProperties[121].setReadOnly(true);
			}
			_sharedProperties[122] = makeSingleSharedInstance(122);
			if (_sharedProperties[122] != null) {
				_sharedProperties[122].setReadOnly(true);
			}
			_sharedProperties[123] = makeSingleSharedInstance(123);
			if (_sharedProperties[123] != null) {
				_sharedProperties[123].setReadOnly(true);
			}
			_sharedProperties[124] = makeSingleSharedInstance(124);
			if (_sharedProperties[124] != null) {
				_sharedProperties[124].setReadOnly(true);
			}
			_sharedProperties[125] = makeSingleSharedInstance(125);
			if (_sharedProperties[125] != null) {
				_sharedProperties[125].setReadOnly(true);
			}
			_sharedProperties[126] = makeSingleSharedInstance(126);
			if (_sharedProperties[126] != null) {
				_sharedProperties[126].setReadOnly(true);
			}
			_sharedProperties[127] = makeSingleSharedInstance(127);
			if (_sharedProperties[127] != null) {
				_sharedProperties[127].setReadOnly(true);
			}
			_sharedProperties[128] = makeSingleSharedInstance(128);
			if (_sharedProperties[128] != null) {
				_sharedProperties[128].setReadOnly(true);
			}
			_sharedProperties[129] = makeSingleSharedInstance(129);
			if (_sharedProperties[129] != null) {
				_sharedProperties[129].setReadOnly(true);
			}
			_sharedProperties[130] = makeSingleSharedInstance(130);
			if (_sharedProperties[130] != null) {
				_sharedProperties[130].setReadOnly(true);
			}
			_sharedProperties[131] = makeSingleSharedInstance(131);
			if (_sharedProperties[131] != null) {
				_sharedProperties[131].setReadOnly(true);
			}
			_sharedProperties[132] = makeSingleSharedInstance(132);
			if (_sharedProperties[132] != null) {
				_sharedProperties[132].setReadOnly(true);
			}
			_sharedProperties[133] = makeSingleSharedInstance(133);
			if (_sharedProperties[133] != null) {
				_sharedProperties[133].setReadOnly(true);
			}
			_sharedProperties[134] = makeSingleSharedInstance(134);
			if (_sharedProperties[134] != null) {
				_sharedProperties[134].setReadOnly(true);
			}
			_sharedProperties[135] = makeSingleSharedInstance(135);
			if (_sharedProperties[135] != null) {
				_sharedProperties[135].setReadOnly(true);
			}
			_sharedProperties[136] = makeSingleSharedInstance(136);
			if (_sharedProperties[136] != null) {
				_sharedProperties[136].setReadOnly(true);
			}
			_sharedProperties[137] = makeSingleSharedInstance(137);
			if (_sharedProperties[137] != null) {
				_sharedProperties[137].setReadOnly(true);
			}
			_sharedProperties[138] = makeSingleSharedInstance(138);
			if (_sharedProperties[138] != null) {
				_sharedProperties[138].setReadOnly(true);
			}
			_sharedProperties[139] = makeSingleSharedInstance(139);
			if (_sharedProperties[139] != null) {
				_sharedProperties[139].setReadOnly(true);
			}
			_sharedProperties[140] = makeSingleSharedInstance(140);
			if (_sharedProperties[140] != null) {
				_sharedProperties[140].setReadOnly(true);
			}
			_sharedProperties[141] = makeSingleSharedInstance(141);
			if (_sharedProperties[141] != null) {
				_sharedProperties[141].setReadOnly(true);
			}
			_sharedProperties[142] = makeSingleSharedInstance(142);
			if (_sharedProperties[142] != null) {
				_sharedProperties[142].setReadOnly(true);
			}
			_sharedProperties[143] = makeSingleSharedInstance(143);
			if (_sharedProperties[143] != null) {
				_sharedProperties[143].setReadOnly(true);
			}
			_sharedProperties[144] = makeSingleSharedInstance(144);
			if (_sharedProperties[144] != null) {
				_sharedProperties[144].setReadOnly(true);
			}
			_sharedProperties[145] = makeSingleSharedInstance(145);
			if (_sharedProperties[145] != null) {
				_sharedProperties[145].setReadOnly(true);
			}
			_sharedProperties[146] = makeSingleSharedInstance(146);
			if (_sharedProperties[146] != null) {
				_sharedProperties[146].setReadOnly(true);
			}
			_sharedProperties[147] = makeSingleSharedInstance(147);
			if (_sharedProperties[147] != null) {
				_sharedProperties[147].setReadOnly(true);
			}
			_sharedProperties[148] = makeSingleSharedInstance(148);
			if (_sharedProperties[148] != null) {
				_sharedProperties[148].setReadOnly(true);
			}
			_sharedProperties[149] = makeSingleSharedInstance(149);
			if (_sharedProperties[149] != null) {
				_sharedProperties[149].setReadOnly(true);
			}
			_sharedProperties[150] = makeSingleSharedInstance(150);
			if (_sharedProperties[150] != null) {
				_sharedProperties[150].setReadOnly(true);
			}
			_sharedProperties[151] = makeSingleSharedInstance(151);
			if (_sharedProperties[151] != null) {
				_sharedProperties[151].setReadOnly(true);
			}
			_sharedProperties[152] = makeSingleSharedInstance(152);
			if (_sharedProperties[152] != null) {
				_sharedProperties[152].setReadOnly(true);
			}
			// Ids 153 and 154, which carry appendEvenIfNotInherited, are handled the same as the
			// others.
			_sharedProperties[153] = makeSingleSharedInstance(153);
			if (_sharedProperties[153] != null) {
				_sharedProperties[153].setReadOnly(true);
			}
			_sharedProperties[154] = makeSingleSharedInstance(154);
			if (_sharedProperties[154] != null) {
				_sharedProperties[154].setReadOnly(true);
			}
			_sharedProperties[155] = makeSingleSharedInstance(155);
			if (_sharedProperties[155] != null) {
				_sharedProperties[155].setReadOnly(true);
			}
			_sharedProperties[156] = makeSingleSharedInstance(156);
			if (_sharedProperties[156] != null) {
				_sharedProperties[156].setReadOnly(true);
			}
			_sharedProperties[157] = makeSingleSharedInstance(157);
			if (_sharedProperties[157] != null) {
				_sharedProperties[157].setReadOnly(true);
			}
			_sharedProperties[158] = makeSingleSharedInstance(158);
			if (_sharedProperties[158] != null) {
				_sharedProperties[158].setReadOnly(true);
			}
			_sharedProperties[159] = makeSingleSharedInstance(159);
			if (_sharedProperties[159] != null) {
				_sharedProperties[159].setReadOnly(true);
			}
			_sharedProperties[160] = makeSingleSharedInstance(160);
			if (_sharedProperties[160] != null) {
				_sharedProperties[160].setReadOnly(true);
			}
			_sharedProperties[161] = makeSingleSharedInstance(161);
			if (_sharedProperties[161] != null) {
				_sharedProperties[161].setReadOnly(true);
			}
			_sharedProperties[162] = makeSingleSharedInstance(162);
			if (_sharedProperties[162] != null) {
				_sharedProperties[162].setReadOnly(true);
			}
			_sharedProperties[163] = makeSingleSharedInstance(163);
			if (_sharedProperties[163] != null) {
				_sharedProperties[163].setReadOnly(true);
			}
			_sharedProperties[164] = makeSingleSharedInstance(164);
			if (_sharedProperties[164] != null) {
				_sharedProperties[164].setReadOnly(true);
			}
			_sharedProperties[165] = makeSingleSharedInstance(165);
			if (_sharedProperties[165] != null) {
				_sharedProperties[165].setReadOnly(true);
			}
			_sharedProperties[166] = makeSingleSharedInstance(166);
			if (_sharedProperties[166] != null) {
				_sharedProperties[166].setReadOnly(true);
			}
			_sharedProperties[167] = makeSingleSharedInstance(167);
			if (_sharedProperties[167] != null) {
				_sharedProperties[167].setReadOnly(true);
			}
			_sharedProperties[168] = makeSingleSharedInstance(168);
			if (_sharedProperties[168] != null) {
				_sharedProperties[168].setReadOnly(true);
			}
			_sharedProperties[169] = makeSingleSharedInstance(169);
			if (_sharedProperties[169] != null) {
				_sharedProperties[169].setReadOnly(true);
			}
			_sharedProperties[170] = makeSingleSharedInstance(170);
			if (_sharedProperties[170] != null) {
				_sharedProperties[170].setReadOnly(true);
			}
			_sharedProperties[171] = makeSingleSharedInstance(171);
			if (_sharedProperties[171] != null) {
				_sharedProperties[171].setReadOnly(true);
			}
			_sharedProperties[172] = makeSingleSharedInstance(172);
			if (_sharedProperties[172] != null) {
				_sharedProperties[172].setReadOnly(true);
			}
			_sharedProperties[173] = makeSingleSharedInstance(173);
			if (_sharedProperties[173] != null) {
				_sharedProperties[173].setReadOnly(true);
			}
			_sharedProperties[174] = makeSingleSharedInstance(174);
			if (_sharedProperties[174] != null) {
				_sharedProperties[174].setReadOnly(true);
			}
			_sharedProperties[175] = makeSingleSharedInstance(175);
			if (_sharedProperties[175] != null) {
				_sharedProperties[175].setReadOnly(true);
			}
			_sharedProperties[176] = makeSingleSharedInstance(176);
			if (_sharedProperties[176] != null) {
				_sharedProperties[176].setReadOnly(true);
			}
			_sharedProperties[177] = makeSingleSharedInstance(177);
			if (_sharedProperties[177] != null) {
				_sharedProperties[177].setReadOnly(true);
			}
			_sharedProperties[178] = makeSingleSharedInstance(178);
			if (_sharedProperties[178] != null) {
				_sharedProperties[178].setReadOnly(true);
			}
			_sharedProperties[179] = makeSingleSharedInstance(179);
			if (_sharedProperties[179] != null) {
				_sharedProperties[179].setReadOnly(true);
			}
			_sharedProperties[180] = makeSingleSharedInstance(180);
			if (_sharedProperties[180] != null) {
				_sharedProperties[180].setReadOnly(true);
			}
			_sharedProperties[181] = makeSingleSharedInstance(181);
			if (_sharedProperties[181] != null) {
				_sharedProperties[181].setReadOnly(true);
			}
			_sharedProperties[182] = makeSingleSharedInstance(182);
			if (_sharedProperties[182] != null) {
				_sharedProperties[182].setReadOnly(true);
			}
			_sharedProperties[183] = makeSingleSharedInstance(183);
			if (_sharedProperties[183] != null) {
				_sharedProperties[183].setReadOnly(true);
			}
			_sharedProperties[184] = makeSingleSharedInstance(184);
			if (_sharedProperties[184] != null) {
				_sharedProperties[184].setReadOnly(true);
			}
			_sharedProperties[185] = makeSingleSharedInstance(185);
			if (_sharedProperties[185] != null) {
				_sharedProperties[185].setReadOnly(true);
			}
			_sharedProperties[186] = makeSingleSharedInstance(186);
			if (_sharedProperties[186] != null) {
				_sharedProperties[186].setReadOnly(true);
			}
			_sharedProperties[187] = makeSingleSharedInstance(187);
			if (_sharedProperties[187] != null) {
				_sharedProperties[187].setReadOnly(true);
			}
			_sharedProperties[188] = makeSingleSharedInstance(188);
			if (_sharedProperties[188] != null) {
				_sharedProperties[188].setReadOnly(true);
			}
			_sharedProperties[189] = makeSingleSharedInstance(189);
			if (_sharedProperties[189] != null) {
				_sharedProperties[189].setReadOnly(true);
			}
			// The table ids 190 to 207 follow in order with no gaps.
			_sharedProperties[190] = makeSingleSharedInstance(190);
			if (_sharedProperties[190] != null) {
				_sharedProperties[190].setReadOnly(true);
			}
			_sharedProperties[191] = makeSingleSharedInstance(191);
			if (_sharedProperties[191] != null) {
				_sharedProperties[191].setReadOnly(true);
			}
			_sharedProperties[192] = makeSingleSharedInstance(192);
			if (_sharedProperties[192] != null) {
				_sharedProperties[192].setReadOnly(true);
			}
			_sharedProperties[193] = makeSingleSharedInstance(193);
			if (_sharedProperties[193] != null) {
				_sharedProperties[193].setReadOnly(true);
			}
			_sharedProperties[194] = makeSingleSharedInstance(194);
			if (_sharedProperties[194] != null) {
				_sharedProperties[194].setReadOnly(true);
			}
			_sharedProperties[195] = makeSingleSharedInstance(195);
			if (_sharedProperties[195] != null) {
				_sharedProperties[195].setReadOnly(true);
			}
			_sharedProperties[196] = makeSingleSharedInstance(196);
			if (_sharedProperties[196] != null) {
				_sharedProperties[196].setReadOnly(true);
			}
			_sharedProperties[197] = makeSingleSharedInstance(197);
			if (_sharedProperties[197] != null) {
				_sharedProperties[197].setReadOnly(true);
			}
			_sharedProperties[198] = makeSingleSharedInstance(198);
			if (_sharedProperties[198] != null) {
				_sharedProperties[198].setReadOnly(true);
			}
			_sharedProperties[199] = makeSingleSharedInstance(199);
			if (_sharedProperties[199] != null) {
				_sharedProperties[199].setReadOnly(true);
			}
			_sharedProperties[200] = makeSingleSharedInstance(200);
			if (_sharedProperties[200] != null) {
				_sharedProperties[200].setReadOnly(true);
			}
			_sharedProperties[201] = makeSingleSharedInstance(201);
			if (_sharedProperties[201] != null) {
				_sharedProperties[201].setReadOnly(true);
			}
			_sharedProperties[202] = makeSingleSharedInstance(202);
			if (_sharedProperties[202] != null) {
				_sharedProperties[202].setReadOnly(true);
			}
			_sharedProperties[203] = makeSingleSharedInstance(203);
			if (_sharedProperties[203] != null) {
				_sharedProperties[203].setReadOnly(true);
			}
			_sharedProperties[204] = makeSingleSharedInstance(204);
			if (_sharedProperties[204] != null) {
				_sharedProperties[204].setReadOnly(true);
			}
			_sharedProperties[205] = makeSingleSharedInstance(205);
			if (_sharedProperties[205] != null) {
				_sharedProperties[205].setReadOnly(true);
			}
			_sharedProperties[206] = makeSingleSharedInstance(206);
			if (_sharedProperties[206] != null) {
				_sharedProperties[206].setReadOnly(true);
			}
			_sharedProperties[207] = makeSingleSharedInstance(207);
			if (_sharedProperties[207] != null) {
				_sharedProperties[207].setReadOnly(true);
			}
			_sharedProperties[208] = makeSingleSharedInstance(208);
			if (_sharedProperties[208] != null) {
				_sharedProperties[208].setReadOnly(true);
			}
			_sharedProperties[209] = makeSingleSharedInstance(209);
			if (_sharedProperties[209] != null) {
				_sharedProperties[209].setReadOnly(true);
			}
			_sharedProperties[210] = makeSingleSharedInstance(210);
			if (_sharedProperties[210] != null) {
				_sharedProperties[210].setReadOnly(true);
			}
			_sharedProperties[211] = makeSingleSharedInstance(211);
			if (_sharedProperties[211] != null) {
				_sharedProperties[211].setReadOnly(true);
			}
			_sharedProperties[212] = makeSingleSharedInstance(212);
			if (_sharedProperties[212] != null) {
				_sharedProperties[212].setReadOnly(true);
			}
			_sharedProperties[213] = makeSingleSharedInstance(213);
			if (_sharedProperties[213] != null) {
				_sharedProperties[213].setReadOnly(true);
			}
			_sharedProperties[214] = makeSingleSharedInstance(214);
			if (_sharedProperties[214] != null) {
				_sharedProperties[214].setReadOnly(true);
			}
			_sharedProperties[215] = makeSingleSharedInstance(215);
			if (_sharedProperties[215] != null) {
				_sharedProperties[215].setReadOnly(true);
			}
			// Id 216, the third appendEvenIfNotInherited id, is visited normally.
			_sharedProperties[216] = makeSingleSharedInstance(216);
			if (_sharedProperties[216] != null) {
				_sharedProperties[216].setReadOnly(true);
			}
			_sharedProperties[217] = makeSingleSharedInstance(217);
			if (_sharedProperties[217] != null) {
				_sharedProperties[217].setReadOnly(true);
			}
			_sharedProperties[218] = makeSingleSharedInstance(218);
			if (_sharedProperties[218] != null) {
				_sharedProperties[218].setReadOnly(true);
			}
			_sharedProperties[219] = makeSingleSharedInstance(219);
			if (_sharedProperties[219] != null) {
				_sharedProperties[219].setReadOnly(true);
			}
			_sharedProperties[220] = makeSingleSharedInstance(220);
			if (_sharedProperties[220] != null) {
				_sharedProperties[220].setReadOnly(true);
			}
			_sharedProperties[221] = makeSingleSharedInstance(221);
			if (_sharedProperties[221] != null) {
				_sharedProperties[221].setReadOnly(true);
			}
			_sharedProperties[222] = makeSingleSharedInstance(222);
			if (_sharedProperties[222] != null) {
				_sharedProperties[222].setReadOnly(true);
			}
			_sharedProperties[223] = makeSingleSharedInstance(223);
			if (_sharedProperties[223] != null) {
				_sharedProperties[223].setReadOnly(true);
			}
			_sharedProperties[224] = makeSingleSharedInstance(224);
			if (_sharedProperties[224] != null) {
				_sharedProperties[224].setReadOnly(true);
			}
			_sharedProperties[225] = makeSingleSharedInstance(225);
			if (_sharedProperties[225] != null) {
				_sharedProperties[225].setReadOnly(true);
			}
			_sharedProperties[226] = makeSingleSharedInstance(226);
			if (_sharedProperties[226] != null) {
				_sharedProperties[226].setReadOnly(true);
			}
			_sharedProperties[227] = makeSingleSharedInstance(227);
			if (_sharedProperties[227] != null) {
				_sharedProperties[227].setReadOnly(true);
			}
			_sharedProperties[228] = makeSingleSharedInstance(228);
			if (_sharedProperties[228] != null) {
				_sharedProperties[228].setReadOnly(true);
			}
			_sharedProperties[229] = makeSingleSharedInstance(229);
			if (_sharedProperties[229] != null) {
				_sharedProperties[229].setReadOnly(true);
			}
			// This is the last call before the gap; ids 231 to 252 have nothing registered and are
			// not visited.
			_sharedProperties[230] = makeSingleSharedInstance(230);
			if (_sharedProperties[230] != null) {
				_sharedProperties[230].setReadOnly(true);
			}
			// Visits resume at 253, the same point where names and constructors resume.
			_sharedProperties[253] = makeSingleSharedInstance(253);
			if (_sharedProperties[253] != null) {
				_sharedProperties[253].setReadOnly(true);
			}
			_sharedProperties[254] = makeSingleSharedInstance(254);
			if (_sharedProperties[254] != null) {
				_sharedProperties[254].setReadOnly(true);
			}
			_sharedProperties[255] = makeSingleSharedInstance(255);
			if (_sharedProperties[255] != null) {
				_sharedProperties[255].setReadOnly(true);
			}
			_sharedProperties[256] = makeSingleSharedInstance(256);
			if (_sharedProperties[256] != null) {
				_sharedProperties[256].setReadOnly(true);
			}
			_sharedProperties[257] = makeSingleSharedInstance(257);
			if (_sharedProperties[257] != null) {
				_sharedProperties[257].setReadOnly(true);
			}
			_sharedProperties[258] = makeSingleSharedInstance(258);
			if (_sharedProperties[258] != null) {
				_sharedProperties[258].setReadOnly(true);
			}
			_sharedProperties[259] = makeSingleSharedInstance(259);
			if (_sharedProperties[259] != null) {
				_sharedProperties[259].setReadOnly(true);
			}
			// This is the last call before 261, which is skipped.
			_sharedProperties[260] = makeSingleSharedInstance(260);
			if (_sharedProperties[260] != null) {
				_sharedProperties[260].setReadOnly(true);
			}
			// Id 261 is not visited. It is the only id with a constructor entry that gets no call,
			// so _sharedProperties[261] stays null whatever the derived class could return for it.
			_sharedProperties[262] = makeSingleSharedInstance(262);
			if (_sharedProperties[262] != null) {
				_sharedProperties[262].setReadOnly(true);
			}
			_sharedProperties[263] = makeSingleSharedInstance(263);
			if (_sharedProperties[263] != null) {
				_sharedProperties[263].setReadOnly(true);
			}
			_sharedProperties[264] = makeSingleSharedInstance(264);
			if (_sharedProperties[264] != null) {
				_sharedProperties[264].setReadOnly(true);
			}
			_sharedProperties[265] = makeSingleSharedInstance(265);
			if (_sharedProperties[265] != null) {
				_sharedProperties[265].setReadOnly(true);
			}
			_sharedProperties[266] = makeSingleSharedInstance(266);
			if (_sharedProperties[266] != null) {
				_sharedProperties[266].setReadOnly(true);
			}
			_sharedProperties[267] = makeSingleSharedInstance(267);
			if (_sharedProperties[267] != null) {
				_sharedProperties[267].setReadOnly(true);
			}
			_sharedProperties[268] = makeSingleSharedInstance(268);
			if (_sharedProperties[268] != null) {
				_sharedProperties[268].setReadOnly(true);
			}
			_sharedProperties[269] = makeSingleSharedInstance(269);
			if (_sharedProperties[269] != null) {
				_sharedProperties[269].setReadOnly(true);
			}
			_sharedProperties[270] = makeSingleSharedInstance(270);
			if (_sharedProperties[270] != null) {
				_sharedProperties[270].setReadOnly(true);
			}
			_sharedProperties[271] = makeSingleSharedInstance(271);
			if (_sharedProperties[271] != null) {
				_sharedProperties[271].setReadOnly(true);
			}
			_sharedProperties[272] = makeSingleSharedInstance(272);
			if (_sharedProperties[272] != null) {
				_sharedProperties[272].setReadOnly(true);
			}
			_sharedProperties[273] = makeSingleSharedInstance(273);
			if (_sharedProperties[273] != null) {
				_sharedProperties[273].setReadOnly(true);
			}
			_sharedProperties[274] = makeSingleSharedInstance(274);
			if (_sharedProperties[274] != null) {
				_sharedProperties[274].setReadOnly(true);
			}
			_sharedProperties[275] = makeSingleSharedInstance(275);
			if (_sharedProperties[275] != null) {
				_sharedProperties[275].setReadOnly(true);
			}
			// This is the last call before 288; ids 277 to 287 have no constructor entries and are
			// not visited.
			_sharedProperties[276] = makeSingleSharedInstance(276);
			if (_sharedProperties[276] != null) {
				_sharedProperties[276].setReadOnly(true);
			}
			// Visits resume at 288, matching the constructor block.
			_sharedProperties[288] = makeSingleSharedInstance(288);
			if (_sharedProperties[288] != null) {
				_sharedProperties[288].setReadOnly(true);
			}
			_sharedProperties[289] = makeSingleSharedInstance(289);
			if (_sharedProperties[289] != null) {
				_sharedProperties[289].setReadOnly(true);
			}
			_sharedProperties[290] = makeSingleSharedInstance(290);
			if (_sharedProperties[290] != null) {
				_sharedProperties[290].setReadOnly(true);
			}
			_sharedProperties[291] = makeSingleSharedInstance(291);
			if (_sharedProperties[291] != null) {
				_sharedProperties[291].setReadOnly(true);
			}
			_sharedProperties[292] = makeSingleSharedInstance(292);
			if (_sharedProperties[292] != null) {
				_sharedProperties[292].setReadOnly(true);
			}
			_sharedProperties[293] = makeSingleSharedInstance(293);
			if (_sharedProperties[293] != null) {
				_sharedProperties[293].setReadOnly(true);
			}
			// Ids 294 to 297 are visited here.
			_sharedProperties[294] = makeSingleSharedInstance(294);
			if (_sharedProperties[294] != null) {
				_sharedProperties[294].setReadOnly(true);
			}
			_sharedProperties[295] = makeSingleSharedInstance(295);
			if (_sharedProperties[295] != null) {
				_sharedProperties[295].setReadOnly(true);
			}
			_sharedProperties[296] = makeSingleSharedInstance(296);
			if (_sharedProperties[296] != null) {
				_sharedProperties[296].setReadOnly(true);
			}
			_sharedProperties[297] = makeSingleSharedInstance(297);
			if (_sharedProperties[297] != null) {
				_sharedProperties[297].setReadOnly(true);
			}
			// The ids with colon-bearing names from 298 onward are passed by number, so their
			// names play no part here.
			_sharedProperties[298] = makeSingleSharedInstance(298);
			if (_sharedProperties[298] != null) {
				_sharedProperties[298].setReadOnly(true);
			}
			_sharedProperties[299] = makeSingleSharedInstance(299);
			if (_sharedProperties[299] != null) {
				_sharedProperties[299].setReadOnly(true);
			}
			_sharedProperties[300] = makeSingleSharedInstance(300);
			if (_sharedProperties[300] != null) {
				_sharedProperties[300].setReadOnly(true);
			}
			// This is the last call before the skipped id 302.
			_sharedProperties[301] = makeSingleSharedInstance(301);
			if (_sharedProperties[301] != null) {
				_sharedProperties[301].setReadOnly(true);
			}
			// Id 302 is not visited, since it was never registered.
			_sharedProperties[303] = makeSingleSharedInstance(303);
			if (_sharedProperties[303] != null) {
				_sharedProperties[303].setReadOnly(true);
			}
			_sharedProperties[304] = makeSingleSharedInstance(304);
			if (_sharedProperties[304] != null) {
				_sharedProperties[304].setReadOnly(true);
			}
			_sharedProperties[305] = makeSingleSharedInstance(305);
			if (_sharedProperties[305] != null) {
				_sharedProperties[305].setReadOnly(true);
			}
			// This is the last call before the skipped id 307.
			_sharedProperties[306] = makeSingleSharedInstance(306);
			if (_sharedProperties[306] != null) {
				_sharedProperties[306].setReadOnly(true);
			}
			// Id 307 is not visited; calls resume at 308.
			_sharedProperties[308] = makeSingleSharedInstance(308);
			if (_sharedProperties[308] != null) {
				_sharedProperties[308].setReadOnly(true);
			}
			_sharedProperties[309] = makeSingleSharedInstance(309);
			if (_sharedProperties[309] != null) {
				_sharedProperties[309].setReadOnly(true);
			}
			_sharedProperties[310] = makeSingleSharedInstance(310);
			if (_sharedProperties[310] != null) {
				_sharedProperties[310].setReadOnly(true);
			}
			_sharedProperties[311] = makeSingleSharedInstance(311);
			if (_sharedProperties[311] != null) {
				_sharedProperties[311].setReadOnly(true);
			}
			_sharedProperties[312] = makeSingleSharedInstance(312);
			if (_sharedProperties[312] != null) {
				_sharedProperties[312].setReadOnly(true);
			}
			_sharedProperties[313] = makeSingleSharedInstance(313);
			if (_sharedProperties[313] != null) {
				_sharedProperties[313].setReadOnly(true);
			}
			_sharedProperties[314] = makeSingleSharedInstance(314);
			if (_sharedProperties[314] != null) {
				_sharedProperties[314].setReadOnly(true);
			}
			_sharedProperties[315] = makeSingleSharedInstance(315);
			if (_sharedProperties[315] != null) {
				_sharedProperties[315].setReadOnly(true);
			}
			_sharedProperties[316] = makeSingleSharedInstance(316);
			if (_sharedProperties[316] != null) {
				_sharedProperties[316].setReadOnly(true);
			}
			_sharedProperties[317] = makeSingleSharedInstance(317);
			if (_sharedProperties[317] != null) {
				_sharedProperties[317].setReadOnly(true);
			}
			_sharedProperties[318] = makeSingleSharedInstance(318);
			if (_sharedProperties[318] != null) {
				_sharedProperties[318].setReadOnly(true);
			}
			_sharedProperties[319] = makeSingleSharedInstance(319);
			if (_sharedProperties[319] != null) {
				_sharedProperties[319].setReadOnly(true);
			}
			_sharedProperties[320] = makeSingleSharedInstance(320);
			if (_sharedProperties[320] != null) {
				_sharedProperties[320].setReadOnly(true);
			}
			_sharedProperties[321] = makeSingleSharedInstance(321);
			if (_sharedProperties[321] != null) {
				_sharedProperties[321].setReadOnly(true);
			}
			_sharedProperties[322] = makeSingleSharedInstance(322);
			if (_sharedProperties[322] != null) {
				_sharedProperties[322].setReadOnly(true);
			}
			_sharedProperties[323] = makeSingleSharedInstance(323);
			if (_sharedProperties[323] != null) {
				_sharedProperties[323].setReadOnly(true);
			}
			_sharedProperties[324] = makeSingleSharedInstance(324);
			if (_sharedProperties[324] != null) {
				_sharedProperties[324].setReadOnly(true);
			}
			_sharedProperties[325] = makeSingleSharedInstance(325);
			if (_sharedProperties[325] != null) {
				_sharedProperties[325].setReadOnly(true);
			}
			_sharedProperties[326] = makeSingleSharedInstance(326);
			if (_sharedProperties[326] != null) {
				_sharedProperties[326].setReadOnly(true);
			}
			_sharedProperties[327] = makeSingleSharedInstance(327);
			if (_sharedProperties[327] != null) {
				_sharedProperties[327].setReadOnly(true);
			}
			_sharedProperties[328] = makeSingleSharedInstance(328);
			if (_sharedProperties[328] != null) {
				_sharedProperties[328].setReadOnly(true);
			}
			_sharedProperties[329] = makeSingleSharedInstance(329);
			if (_sharedProperties[329] != null) {
				_sharedProperties[329].setReadOnly(true);
			}
			_sharedProperties[330] = makeSingleSharedInstance(330);
			if (_sharedProperties[330] != null) {
				_sharedProperties[330].setReadOnly(true);
			}
			_sharedProperties[331] = makeSingleSharedInstance(331);
			if (_sharedProperties[331] != null) {
				_sharedProperties[331].setReadOnly(true);
			}
			_sharedProperties[332] = makeSingleSharedInstance(332);
			if (_sharedProperties[332] != null) {
				_sharedProperties[332].setReadOnly(true);
			}
			_sharedProperties[333] = makeSingleSharedInstance(333);
			if (_sharedProperties[333] != null) {
				_sharedProperties[333].setReadOnly(true);
			}
			_sharedProperties[334] = makeSingleSharedInstance(334);
			if (_sharedProperties[334] != null) {
				_sharedProperties[334].setReadOnly(true);
			}
			// This is the last call before the skipped id 336.
			_sharedProperties[335] = makeSingleSharedInstance(335);
			if (_sharedProperties[335] != null) {
				_sharedProperties[335].setReadOnly(true);
			}
			// Id 336 is not visited, and the four break ids close the list.
			_sharedProperties[337] = makeSingleSharedInstance(337);
			if (_sharedProperties[337] != null) {
				_sharedProperties[337].setReadOnly(true);
			}
			_sharedProperties[338] = makeSingleSharedInstance(338);
			if (_sharedProperties[338] != null) {
				_sharedProperties[338].setReadOnly(true);
			}
			_sharedProperties[339] = makeSingleSharedInstance(339);
			if (_sharedProperties[339] != null) {
				_sharedProperties[339].setReadOnly(true);
			}
			// The last call covers 340. After this method returns, every slot that was not visited
			// is still null: 0, 231 to 252, 261, 277 to 287, 302, 307 and 336.
			_sharedProperties[340] = makeSingleSharedInstance(340);
			if (_sharedProperties[340] != null) {
				_sharedProperties[340].setReadOnly(true);
			}
		}
	}
}
