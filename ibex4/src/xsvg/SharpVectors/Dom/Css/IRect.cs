namespace xsvg.SharpVectors.Dom.Css{
  
  /// <summary>
  /// Rectangle built from four CSS primitive values. Members are declared left, bottom, right, top,
  /// which differs from the CSS rect() order of top, right, bottom, left.
  /// </summary>
  interface IRect{
    /// <summary>
    /// <para> This attribute is used for the left coordinate of the rect.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Left { get; }
    /// <summary>
    /// <para> This attribute is used for the bottom coordinate of the rect.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Bottom { get; }
    /// <summary>
    /// <para> This attribute is used for the right coordinate of the rect.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Right { get; }
    /// <summary>
    /// <para> This attribute is used for the top coordinate of the rect.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Top { get; }
  }
}
