using xslfo.logical;
using xslfo.renderer;


namespace xslfo.formattingobjects
{
	/// <summary>
	/// Defines a FO index item.
	/// </summary>
	internal class FOIndexItem:ObjectWithAttributes
	{
		/// <summary>
		/// To create a new FOIndexItem, a rendering context is required.	
		/// </summary>
		public FOIndexItem (RenderingContext rc):base(rc)
		{
		}	
	}
}
