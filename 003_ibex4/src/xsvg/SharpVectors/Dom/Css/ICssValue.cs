namespace xsvg.SharpVectors.Dom.Css{

  /// <summary>
  /// Represents a CSS Value.
  /// </summary>
  interface ICssValue{

    /// <summary>
    /// A string representation of the current value.
    /// </summary>
    string CssText{get; set;}
   
    /// <summary>
    /// Represents the CSS value type.
    /// </summary>
    CssValueType CssValueType{get;}
  }
}
