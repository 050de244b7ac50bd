/*
 * Abstract holder of two string key constants; it is never instantiated itself.
 */
namespace ibex4.renderer
{
	internal abstract class RunParm
	{
		public const string XML_FILE_NAME = "xml-file-name";
		public const string XSL_FILE_NAME = "xsl-file-name";
	}
}
