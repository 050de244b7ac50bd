namespace ibex4.svg.css{

  /// <summary>
  /// Represents a compound CSS value.
  /// </summary>
  interface ICssValueList : ICssValue{
    /// <summary>
    /// The number of CSS primative values in the compound value.
    /// </summary>
    ulong Length{get;}
   
    /// <summary>
    /// Retrieve a CSS primitive value by index.
    /// </summary>
    ICssValue this[ulong index]{get;}
  }
}
