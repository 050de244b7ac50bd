using System.Xml;

namespace xsvg.SharpVectors.Dom.Css{
	/// <summary>
	/// <para> This interface represents an abstract-view for the CSS object model.</para>
  /// </summary>
	interface IViewCss{
		
    
		
    /// <summary>
		/// <para> This method is used to get the computed style sheet for elt and pseudoElt </para>
    /// </summary>
		ICssStyleDeclaration GetComputedStyle(XmlElement elt, string pseudoElt);
  }//IViewCss
}
