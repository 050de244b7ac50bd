namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
  /// <para> Represents a @page rule within a CSS style sheet. The @page rule is used to specify the dimensions, orientation, margins, etc. of a page box for paged media.</para>
  /// </summary>
  interface ICssPageRule : ICssRule{
    
    /// <summary>
    /// The parsed style declaration.
    /// </summary>
    ICssStyleDeclaration Style{ get; }
    
    /// <summary>
    /// CSS selector text.
    /// </summary>
    string SelectorText{ get; set; }   
  }
}
