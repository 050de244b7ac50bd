namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
  /// Represents a single rule in a CSS style sheet. This class
  /// serves as the base class for the different types of rules
  /// possible in a style sheet.
  /// </summary>
  interface ICssRule{
    
    /// <summary>
    /// Represents the style sheet where the rule is contained.
    /// </summary>
    ICssStyleSheet ParentStyleSheet{ get; }
    
    /// <summary>
    /// Represents the parent rule of the current rule.</summary>
    ICssRule ParentRule{get;}
   
    /// <summary>
    /// Represents the type of the CSS style rule.
    /// </summary>
    CssRuleType Type{get;}
   
    /// <summary>
    /// Represents a parsable text version of this CSS rule.
    /// </summary>
    string CssText{ get; set;}   
  }
}
