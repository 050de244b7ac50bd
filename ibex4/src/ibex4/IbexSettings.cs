namespace ibex4
{
	/// <summary>
	/// Per-document settings, reached through FODocument.Settings and read by the rendering
	/// context while the document is formatted. Set them before calling generate.
	/// </summary>
	public class IbexSettings
	{
		// Base URIs for relative references; empty means the location of the input is used.
		public string BaseURI_XML = "";
		public string BaseURI_XSL = "";

		// Fonts. SubsetFonts is turned off when TrueType fonts are not embedded.
		public bool SubsetFonts = true;
		public bool EmbedTrueTypeFonts = true;
		public bool DisableKerning = false;
		public bool UseNotDef = false;
		public string DefaultFontFamily = "helvetica";

		// Sizes for the font-size keywords; smaller and larger must end with 'em'.
		public string XX_Small = "7.0pt";
		public string X_Small = "8.3pt";
		public string Small = "10.0pt";
		public string Medium = "12.0pt";
		public string Large = "14.4pt";
		public string X_Large = "17.4pt";
		public string XX_Large = "20.7pt";
		public string Smaller = "0.83em";
		public string Larger = "1.2em";

		// Values used for line-height="normal", baseline-shift="sub"/"super" and page sizes of "auto".
		public string LineHeightNormal = "1.2em";
		public string BaselineShiftSub = "-0.33em";
		public string BaselineShiftSuper = "0.33em";
		public string PageWidth = "8.5in";
		public string PageHeight = "11in";

		// Page generation. A MaxPages of 0 or less means no limit.
		public int MaxPages = 0;
		public bool DetectEmptyPages = true;
		public int MaxEmptyPagesBeforeException = 3;
		public int ReadAheadWindow = 10000;
		public int LongestPermittedWord = 1000;

		// Overflow and logging.
		public bool OverflowIsVisible = true;
		public bool LogOverflow = false;
		public bool LogContentOverflow = true;
		public bool LogXYOfIdentifiedBlocks = false;
		public bool Verbose = false;
		public bool Strict = false;
		public bool SuppressUnknownAttributeError = false;
		public bool KeepFOFile = false;
		public bool ThrowExceptionOnXSTLException = false;

		// Indents: PreferCSS measures from the containing area rather than its content, and
		// region padding adds to indents only when AllowPaddingOnRegions is set.
		public bool PreferCSS = false;
		public bool AllowPaddingOnRegions = false;

		// Images, in milliseconds for the timeout and points for the SVG defaults.
		public int WebRequestTimeout = 100000;
		public bool ConvertPNGToJPEG = false;
		public bool PNGStripAlphaBits = false;
		public bool TIFFAsJPEGNotPNG = false;
		public float SVGDefaultWidthPoints = 100f;
		public float SVGDefaultHeightPoints = 100f;

		// Bidirectional text and line breaking.
		public bool DisableBIDI = false;
		public bool DisableBIDIShaping = false;
		public bool EnableKoreanLineWrapping = false;
		public bool PermitSpaceCompression = false;
		public bool PermitSpaceCompressionOfPeriods = false;
		public bool DisableNegativeLeading = false;
		public bool DisableWidowsForLinesWithImages = false;
		public char PrintedSoftHyphen = '-';

		// Leaders: the character used and the spacing factor applied to its width.
		public char LeaderDot = '.';
		public float LeaderDotSpacing = 1.0f;
		public char LeaderSpace = ' ';
		public float LeaderSpaceSpacing = 1.0f;

		// Tables and floats. Percentages are of the containing width.
		public int AutoLayoutBodyRowsToConsider = 100;
		public int AutoLayoutHeaderRowsToConsider = 10;
		public int AutoLayoutMinWidthPts = 10;
		public float AutoLayoutOnOverflowReduceIfWiderThanPct = 30f;
		public int AutoFormatMinWidthMultipler = 1;
		public bool WarnIfColumnsWiderThanTable = true;
		public bool RowKeepImpliesCellKeep = false;
		public int CoverageBreakPenaltyPerRowspan = 10;
		public string TableCaptionDefaultWidthPercentage = "25%";
		public float SideFloatDefaultWidthPercentage = 50f;
		public float SideFloatMaxWidthPercentage = 100f;
		public float OversizeFootnoteProportionOfRegionHeight = 0.5f;

		// Output: borders, links and PDF details.
		public float DoubleBorderProportion = 0.33f;
		public bool LinkShowBorders = false;
		public int DecimalsOnRGBColor = 3;
		public string PDFX_VERSION = "PDF/X-1a:2001";
	}
}
