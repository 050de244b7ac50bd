using xsvg.SharpVectors.Dom.Stylesheets;

namespace xsvg.SharpVectors.Dom.Css{
  
	/// <summary>
	/// <para> Represents a @media rule in a CSS style sheet. A @media rule can be used to delimit style rules for specific media types.</para>
  /// </summary>
	interface ICssMediaRule : ICssRule{
    
    /// <summary>
    /// Used to delete a rule from the media block.
    /// </summary>
    void DeleteRule(ulong index);

    /// <summary>
    /// <para>Used to insert a new rule into the media block.</para> 
    /// </summary>
    ulong InsertRule(string rule, ulong index);
    
    /// <summary>
    /// A list of all CSS rules contained within the media block. 
    /// </summary>
    ICssRuleList CssRules{ get; }
    
    /// <summary>
    /// A list of media types for this rule. 
    /// </summary>
    IMediaList Media{	get; }   
  }
}
