namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
	/// <para> Allows access to presentation information in CSS format.</para>
  /// </summary>
  interface IElementCssInlineStyle{
    
    /// <summary>
		/// <para> Access presentation information in CSS format for element.</para>
    /// </summary>
    ICssStyleDeclaration Style {get;}
  }//IElementCssInlineStyle
}
