using xslfo.datastructures;
namespace xslfo.properties
{
	/// <summary>
	/// Summary description for IPropertyConstants.
	/// </summary>
	internal abstract class PropertyConstants
	{
		/// <summary>
		/// Font size in points used when no font size is resolved.
		/// </summary>
		public const float DEFAULT_FONT_SIZE_PTS = 12.0F;
		protected PropertyConstants() {}
	}
	
}
