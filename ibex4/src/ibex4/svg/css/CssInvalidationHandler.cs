using System.Xml;

namespace ibex4.svg.css{

  /// <summary>
  /// Represents the method that will handle
  /// the ChildSubRuleRemoved event
  /// of a DocumentCss.
  /// </summary>
  delegate void CssInvalidationHandler(object src, XmlNodeChangedEventArgs args);
}
