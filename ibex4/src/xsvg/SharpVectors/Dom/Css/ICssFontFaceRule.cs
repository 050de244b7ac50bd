namespace xsvg.SharpVectors.Dom.Css{
  
	/// <summary>
	/// <para> Represents a @font-face rule in a CSS style sheet. The @font-face rule is used to hold a set of font descriptions.</para>
  /// </summary>
	interface ICssFontFaceRule : ICssRule{
    
		/// <summary>
		/// The declaration-block of this rule.
		/// </summary>
		ICssStyleDeclaration Style{	get; }
	}
}
