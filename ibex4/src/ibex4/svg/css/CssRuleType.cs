namespace ibex4.svg.css{

  /// <summary>
  /// Represents the type of a CSS rule.
  /// </summary>
  internal enum CssRuleType{
    /// <summary>
    /// UnknownRule is 0; the rest follow in order, StyleRule 1 through PageRule 6.
    /// </summary>
    UnknownRule = 0,
    StyleRule,
    CharsetRule,
    ImportRule,
    MediaRule,
    FontFaceRule,
    PageRule
  }
}
