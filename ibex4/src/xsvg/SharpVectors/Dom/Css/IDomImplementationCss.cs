namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
	///<para> This interface permits a DOM implementation to create CSS StyleSheets.</para>
  /// </summary>
	interface IDomImplementationCss {
		
    
		/// <summary>
		/// Creates a new CSSStyleSheet. 
		///
		/// @param title  title attribute for the style sheet
		/// @param media  media attribute - csv media types for which this stylesheet is valid
		///
		/// </summary>
		ICssStyleSheet CreateCssStyleSheet(string title, string media);

  }//IDomImplementationCss
}
