namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
	/// <para> Represents a ruleset in a CSS style sheet - a selector (or group of selectors), and its corresponding declaration block.</para>
  /// </summary>
	interface ICssStyleRule : ICssRule{
    
    /// <summary>
    /// The CSS selector of the declaration block. 
    /// </summary>
    string SelectorText{get; set;}
    
    /// <summary>
    /// The declaration-block of this rule.
    /// </summary>
    ICssStyleDeclaration Style{get;}   
  }
}
