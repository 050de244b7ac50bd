using System.Xml;

namespace xsvg.SharpVectors.Dom.Css{

  /// <summary>
  /// Represents the method that will handle
  /// the AttrModified or AttrDeleted event
  /// of a DocumentCss.
  /// </summary>
	delegate void AttributeChangeHandler(object src, XmlNodeChangedEventArgs args);
}
