using xslfo;
using xslfo.constants;
using xslfo.renderer;
using torbera.logging;
using xslfo.color;

namespace xslfo.properties.bases
{
	/// <summary>
	/// Base for properties whose value is typed as a URI.
	/// </summary>
	internal abstract class UriNoneInherit : Property
	{
		public UriNoneInherit (RenderingContext rc) : base (rc)
		{
			_type = ePropertyType.uri;
		}
	}
}
