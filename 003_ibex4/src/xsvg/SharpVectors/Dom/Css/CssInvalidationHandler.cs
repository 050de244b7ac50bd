using System.Xml;

namespace xsvg.SharpVectors.Dom.Css{

  /// <summary>
  /// Represents the method that will handle
  /// the ChildSubRuleRemoved event
  /// of a DocumentCss.
  /// </summary>
  delegate void CssInvalidationHandler(object src, XmlNodeChangedEventArgs args);
}
