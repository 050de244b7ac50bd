/*
 * Abstract holder of string keys naming the XML and XSL input files.
 */
namespace xslfo.renderer
{
	abstract class RunParm
	{
		protected RunParm()
		{
		}
		public const string XML_FILE_NAME = "xml-file-name";
		public const string XSL_FILE_NAME = "xsl-file-name";
	}
}
