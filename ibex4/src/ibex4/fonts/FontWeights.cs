namespace ibex4.fonts
{
	/// <summary>
	/// Values of the font-weight property, as FontParser passes them with a font substitution.
	/// </summary>
	internal class FontWeights
	{
		public const string NORMAL = "normal";
	}
}
