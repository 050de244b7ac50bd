using System.Linq;

namespace ibex4.svg
{
	//-------------------------------------------
	internal class SvgFontData//to store font from SVG
	//-------------------------------------------
	{
		/// <summary>
		/// A handle to a font, paired with the size in points it is used at.
		/// </summary>
		public short font_handle;
		public float font_size_pts;
	}
}
