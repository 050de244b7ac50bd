namespace ibex4.svg.css{

  /// <summary>
  /// <para> Introduced in CSS2 This value to get the type of style sheet.</para>
  /// </summary>
  internal enum CssStyleSheetType{
    /// <summary>
    /// user agent level style sheet.
    /// </summary>
    UserAgent = 0,
    /// <summary>
    /// author-level style sheet (not by default).
    /// </summary>
    Author = 1,
    /// <summary>
    ///  user level style sheet (not by default).
    /// </summary>
    User = 2,
    /// <summary>
    /// inline style sheet.
    /// </summary>
    Inline = 3,
    /// <summary>
    /// not a style sheet - presentational hints presented in form of CSS rules that conform to syntactic and semantic constraints
    /// </summary>
    NonCssPresentationalHints = 4,
    /// <summary>
    /// Temporary collector available for gathering rules to enable methods like getMatchedCSSRules() and CSSStyleDeclaration.getPropertyCSSValue(). This value is not part of the CSS specification.
    /// </summary>
    Collector = 5,
    /// <summary>
    /// Unknown types of style sheets
    /// </summary>
    Unknown = 6
  }
}
