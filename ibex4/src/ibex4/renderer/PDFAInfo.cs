/*
 * Plain holder of five public string settings; it has no behavior.
 */
namespace ibex4.renderer
{
	internal class PDFAInfo
	{
		public string color_profile_file_name;
		public string registryName;
		public string info;
		public string outputCondition;
		public string outputConditionIdentifier;
	}
}
