using System;

using xslfo.logical;

namespace xslfo.constants
{
	/// <summary>
	/// Summary description for ExtensionPropertyNames.
	/// </summary>
	internal class ExtensionPropertyNames
	{
		internal const String CONTENT_BACKGROUND_COLOR = "tx:content-background-color";

		public ExtensionPropertyNames()
		{
		}
	}
}
