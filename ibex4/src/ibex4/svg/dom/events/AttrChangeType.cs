namespace ibex4.svg.dom.events{
  
  /// <summary>
  /// This specifies what notification enums we support.   
  /// </summary>
  internal enum AttrChangeType : ushort{
    /// <summary>
    /// The attribute was modified in place.
    /// </summary>
    None          = 1,
    /// <summary>
    /// None and Modification share value 1, so they compare equal and ToString may return either
    /// name.
    /// </summary>
    Modification  = 1,
    /// <summary>
    /// The attribute was just added.
    /// </summary>
    Addition      = 2,
    /// <summary>
    /// The attribute was just removed.
    /// </summary>
    Removal       = 3
  }
}
