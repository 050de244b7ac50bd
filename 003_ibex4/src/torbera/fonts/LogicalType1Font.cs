using System;

namespace torbera.fonts
{
	/// <summary>
	/// Summary description for LogicalType1Font.
	/// </summary>
	abstract class LogicalType1Font : LogicalKernedFont
	{
		/// <summary>
		/// Built-in Type 1 defaults. Script offsets are 720×0.663 = 477 and 720×0.192 = 138 after
		/// truncation.
		/// </summary>
		public LogicalType1Font()
		{
			// initialise default values, which will be overridden for
			// embedded fonts
			setUnderlinePositionAndThickness(-105,73);
			setOverlineThickness(73);

			setStrikeoutDetails(49, 258);
			setScriptPositions((int) (720*0.663d),(int) (720*0.192d));
		}

		public override abstract string getBaseFont();
		
		public override bool isUnicode()
		{
			return false;
		}

		public override bool isBuiltIn()
		{
			return true;
		}
		
		public override string getSourceFileName()
		{
			return null;
		}
		
		/// <summary>
		/// Setting is ignored, since built-in fonts have a fixed name.
		/// </summary>
		public override void setWindowsName( String name)
		{
		}
    }
}
