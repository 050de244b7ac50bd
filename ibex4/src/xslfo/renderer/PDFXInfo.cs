/*
 * Plain holder for the PDF/X output intent strings and color profile path read by Renderer.
 */
namespace xslfo.renderer
{

	class PDFXInfo
	{
		public string colorProfileFileName;
		public string registryName;
		public string info;
		public string outputCondition;
		public string outputConditionIdentifier;
	}

}
