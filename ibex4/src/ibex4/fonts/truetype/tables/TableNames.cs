/*
 * Holds the four-byte tags of TrueType and OpenType font tables as constants, so every use of a
 * table name shares one spelling.
 */
namespace ibex4.fonts.truetype.tables
{
	internal struct TableNames
	{

        /// <summary>
        /// Tags are case-sensitive, so OS/2 keeps its slash and GSUB stays uppercase.
        /// </summary>
        public const string OS2 = "OS/2";
        public const string PCLT = "PCLT";
        public const string KERN = "kern";
        public const string FPGM = "fpgm";

        public const string HEAD = "head";
        public const string HHEA = "hhea";
        public const string LOCA = "loca";
        public const string MAXP = "maxp";

        /// <summary>
        /// Every tag is exactly four characters, so cvt is padded with a trailing space.
        /// </summary>
        public const string CVT_ = "cvt ";
        public const string PREP = "prep";
        public const string GLYF = "glyf";
        public const string HMTX = "hmtx";

        public const string CMAP = "cmap";
        public const string POST = "post";
        public const string NAME = "name";
        public const string GSUB = "GSUB";
	}
}
