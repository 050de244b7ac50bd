using xslfo.renderer;
using torbera.logical;
using torbera.interfaces;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// A graphics path placed on a page.
	/// </summary>
	internal class PDFPath : GraphicObject, IWriteable2, IHasPriority
	{
		PointPath _path;

		public PDFPath(PointPath p, int prior) : base(prior)
		{
			_path = p;
		}

		/// <summary>
		/// After the path is drawn, the text state is reset.
		/// </summary>
		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			pts.graphicsPath(rc, _path);
			pts.reset(rc);
		}
	}
}
