/*
 * Unit suffixes recognized in length values, written exactly as they follow the number, as in 12pt
 * or 50%.
 */
namespace xslfo.constants
{
	/// <summary>
	/// Summary description for Units.
	/// </summary>
	internal class Units
	{
		public const string CM = "cm";
		public const string PX = "px";
		public const string IN = "in";
		public const string MM = "mm";
		public const string PT = "pt";
		public const string PERCENT = "%";
		public const string EM = "em";
		public const string PC = "pc";
	}
}
