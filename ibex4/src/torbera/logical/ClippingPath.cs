/*
 * PointPath subtype that only forwards its constructor arguments to the base.
 */
using xslfo.renderer;

namespace torbera.logical {
	/// <summary>
	/// ClippingPath の概要の説明です。
	/// </summary>
	internal class ClippingPath: PointPath {
		public ClippingPath(RenderingContext rc, int prior): base(rc, prior) {}
	}
}
