namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
  /// <para> Represents a @charset rule in a CSS style sheet. The value of the @charset rule (and thus of the CSSCharsetRule) is the character encoding name, and not the entire '@charset "encoding"; string'.</para>
  /// </summary>
	interface ICssCharsetRule : ICssRule{
    
		/// <summary>
		/// Represents the text used in the At-Rule.
		/// </summary>
		string Encoding{ get; set; }
	}
}
