using ibex4.logical;
using ibex4.renderer;


namespace ibex4.formattingobjects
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
