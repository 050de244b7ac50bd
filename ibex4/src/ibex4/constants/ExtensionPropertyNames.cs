using System;

using ibex4.logical;

namespace ibex4.constants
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
