using xslfo.logical;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// Defines a XSL-FO page index.
	internal class FOPageIndex:ObjectWithAttributes
	{
		/// To create a new FOPageIndex a rendering context is required.	
		public FOPageIndex (RenderingContext rc):base(rc)
		{}	
	}
}
