/*
 * Five public string settings with no behavior of their own.
 */
namespace ibex4.renderer
{
	internal class PDFXInfo
	{
		public string colorProfileFileName;
		public string registryName;
		public string info;
		public string outputCondition;
		public string outputConditionIdentifier;
	}
}
