namespace xsvg.SharpVectors.Dom.Css{
  /// <summary>
  /// <para> This interface is used to represent any RGB color value.
  /// This interface reflects the values in the underlying style
  /// engine.</para>
  /// </summary>
  interface IRgbColor{
    /// <summary>
    /// <para> This attribute is used for the red value of the RGB color.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Red { get; }
    /// <summary>
    /// <para> This attribute is used for the green value of the RGB color.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Green { get; }
    /// <summary>
    /// <para> This attribute is used for the blue value of the RGB color.</para>
    /// <para> Readonly</para>
    /// </summary>
    ICssPrimitiveValue Blue { get; }
  }
}
