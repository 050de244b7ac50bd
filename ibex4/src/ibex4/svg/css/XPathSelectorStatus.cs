namespace ibex4.svg.css{

  /// <summary>
  /// Represents the possible stati of the
  /// selection string.
  /// </summary>
  internal enum XPathSelectorStatus{
    /// <summary>
    /// Values run Start 0, Parsed 1, Compiled 2, Error 3.
    /// </summary>
    Start = 0,
    Parsed,
    Compiled,
    Error
  }
}
