using xsvg.SharpVectors.Dom.Stylesheets;
using System.Xml;

namespace xsvg.SharpVectors.Dom.Css{
  
	/// <summary>
	/// <para> This interface represents the document object (dynamic) has been modified.</para>
  /// </summary>
	interface IDocumentCss : IDocumentStyle{
		
    
		/// <summary>
		/// <para> This method is used to get the overriding display style declarations for this document.</para> 
		/// </summary>
		ICssStyleDeclaration GetOverrideStyle(XmlElement elt, string pseudoElt);

  }//IDocumentCss
}
