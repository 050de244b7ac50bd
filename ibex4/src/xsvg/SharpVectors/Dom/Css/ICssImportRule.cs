using xsvg.SharpVectors.Dom.Stylesheets;

namespace xsvg.SharpVectors.Dom.Css{
  
	/// <summary>
	/// <para> Represents an @import rule within a CSS style sheet. The @import rule is used to import style rules from other style sheets.</para>
  /// </summary>
	interface ICssImportRule : ICssRule	{
    
    /// <summary>
    /// The style sheet referenced by this At-Rule.
    /// </summary>
    ICssStyleSheet StyleSheet{ get; }
    
    /// <summary>
    /// A list of media types for this rule.
    /// </summary>
    IMediaList Media{ get; }

    /// <summary>
    /// The URI that specifies the location of the imported style sheet.
    /// </summary>
    string Href{ get; }
  }
}
