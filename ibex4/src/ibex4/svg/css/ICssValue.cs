namespace ibex4.svg.css{

  /// <summary>
  /// Represents a CSS Value.
  /// </summary>
  interface ICssValue{
  }
}
