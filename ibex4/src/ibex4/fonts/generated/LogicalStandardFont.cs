using System;

namespace ibex4.fonts.generated
{
	/// <summary>
	/// Summary description for LogicalStandardFont.
	/// </summary>
	abstract class LogicalStandardFont : LogicalType1FontBase
	{
		/// <summary>
		/// Built-in Type 1 defaults. Script offsets are 720×0.663 = 477 and 720×0.192 = 138 after
		/// truncation.
		/// </summary>
		public LogicalStandardFont()
		{
			// initialise default values, which will be overridden for
			// embedded fonts
			setUnderlinePositionAndThickness(-105,73);
			setOverlineThickness(73);

			setStrikeoutDetails(49, 258);
			setScriptPositions((int) (720*0.663d),(int) (720*0.192d));
		}

		public override abstract string getBaseFont();
		
		public override bool getIsUnicode()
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
