namespace xslfo.constants {
	/// <summary>
	/// Groups XSL-FO keyword values as string constants; each keeps the lowercase, hyphenated
	/// spelling, so ordinary string equality matches only that exact form.
	/// </summary>
	internal class TextConstants {
		public const string PRESERVE = "preserve";
		public const string IGNORE_IF_BEFORE_LINEFEED = "ignore-if-before-linefeed";
		public const string IGNORE_IF_AFTER_LINEFEED = "ignore-if-after-linefeed";
		public const string IGNORE_IF_SURROUNDING_LINEFEED = "ignore-if-surrounding-linefeed";
		public const string NO_WRAP = "no-wrap";
		public const string AUTO = "auto";
		public const string HIDDEN = "hidden";
	}
}
