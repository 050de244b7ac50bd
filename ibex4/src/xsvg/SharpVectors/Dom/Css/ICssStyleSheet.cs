using xsvg.SharpVectors.Dom.Stylesheets;

namespace xsvg.SharpVectors.Dom.Css{
  
	/// <summary>
	/// <para> The CSSStyleSheet interface is a concrete interface used to represent a CSS style sheet i.e., a style sheet whose content type is "text/css".</para>
  /// </summary>
	interface ICssStyleSheet : IStyleSheet{
    

    /// <summary>
    /// Used to delete a rule from the style sheet.
    /// </summary>
    void DeleteRule(ulong index);

    
    /// <summary>
    /// <para>Used to insert a new rule into the style sheet.</para> 
    /// </summary>
    ulong InsertRule(string rule, ulong index);
    
    /// <summary>
    /// A list containing all the CSS rules contained in the style sheet. 
    /// </summary>
    ICssRuleList CssRules{get; set;}
    
    
    /// <summary>
    /// <para>The parent at-rule.</para>
    /// </summary>
    ICssRule  OwnerRule {get;}
  }
}
