using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// Defines a XSL-FO page index.
	internal class FOPageIndex:ObjectWithAttributes
	{
		/// To create a new FOPageIndex a rendering context is required.	
		public FOPageIndex (RenderingContext rc):base(rc)
		{}	
	}
}
