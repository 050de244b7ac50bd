namespace ibex4.fonts
{
	/// <summary>
	/// Values of the font-style property, as FontParser passes them with a font substitution.
	/// </summary>
	internal class FontStyles
	{
		public const string ITALIC = "italic";
	}
}
