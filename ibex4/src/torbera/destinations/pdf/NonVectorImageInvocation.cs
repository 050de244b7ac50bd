/*
 * Places a raster image XObject on the page. writeAsPDF fills in any unset scaled size from the
 * image itself, then passes the image name, position, size, rotation and clipping to the text
 * state's clipped-image call.
 */
using torbera.fonts;
using torbera.interfaces;
using torbera.destinations.pdf.primitives;
using torbera.logical;
using xslfo.utils;
using torbera.input.visitors;
using xslfo.renderer;
using xslfo.logical;
using xslfo.constants;


namespace torbera.destinations.pdf
{
	internal class NonVectorImageInvocation:AbstractImageInvocation,IContainsImageXObject
	{
		private ImageXObject _image;

		/// <summary>
		/// The X object stored by this class.
		/// </summary>
		public NonVectorImageInvocation(ImageXObject image)
		{
			_image = image;
		}

		public ImageXObject getImageXObject()
		{
			return _image;
		}

		/// <summary>
		/// Returns null when no image was supplied, rather than throwing.
		/// </summary>
		public torbera.destinations.pdf.primitives.Name getUniqueName()
		{
			if(_image!=null)
				return _image.getName();
			else
				return null;
		}
		
		

		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			// A zero width or height would draw nothing, so the image's own size in mps is used.
			// For example, an unset width with a 200000-mps-wide image is drawn 200000 wide. The
			// filled value stays in the field for later calls.
			if(_scaledHeight == 0)
			{
				_scaledHeight = _image.getHeightMps();//never with 0 height
			}
			if(_scaledWidth == 0)
			{
				_scaledWidth = _image.getWidthMps();//never with 0 width
			}
			pts.invokeClippedImage(rc,
								   _image.getName(),
				                   _xPositionMps,
				                   _yPositionMps,
				                   _scaledWidth,
				                   _scaledHeight,
				                   _rotation,
				                   _clippingArea);
		}
	}
}
