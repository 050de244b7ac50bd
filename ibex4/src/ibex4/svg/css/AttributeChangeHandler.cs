using System.Xml;

namespace ibex4.svg.css{

  /// <summary>
  /// Represents the method that will handle
  /// the AttrModified or AttrDeleted event
  /// of a DocumentCss.
  /// </summary>
	delegate void AttributeChangeHandler(object src, XmlNodeChangedEventArgs args);
}
