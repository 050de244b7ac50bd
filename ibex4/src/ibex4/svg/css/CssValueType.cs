namespace ibex4.svg.css{

  /// <summary>
  /// Represents the type of a CSS Value.
  /// </summary>
	internal enum CssValueType{
    /// <summary>
    /// The value inherits the one of its parent.
    /// </summary>
    Inherit = 0,

    /// <summary>
    /// The value is a primitive value.
    /// The actual value can be retrieved from the CSSPrimitveValue object.
    /// </summary>
    PrimitiveValue,

    /// <summary>
    /// The value is a compound value.
    /// The actual value can be retrieved from the CSSValueList object.
    /// </summary>
    ValueList,

    /// <summary>
    /// The value is a custom value.
    /// </summary>
    Custom
  }
}
