namespace xsvg.SharpVectors.Dom.Css{

  /// <summary>
  /// Represents a list of CSS rules.
  /// </summary>
  interface ICssRuleList{
    /// <summary>
    /// Returns the number of rules.
    /// </summary>
    ulong Length {get;}   
   
    /// <summary>
    /// Returns the Rule at the given index.
    /// </summary>
    /// <param name="Item">index in list</param>
    ICssRule this[ulong Item]{get;}   
  }
}
