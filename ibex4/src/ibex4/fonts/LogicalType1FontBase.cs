namespace ibex4.fonts
{
	/// <summary>
	/// Base of the Type 1 fonts, the built-in ones and those loaded from PFB and PFM files. They
	/// are single byte fonts, never Unicode.
	/// </summary>
	internal abstract class LogicalType1FontBase : LogicalKernedFont
	{
		public override bool getIsUnicode()
		{
			return false;
		}
	}
}
