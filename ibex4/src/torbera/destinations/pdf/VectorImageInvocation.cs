/*
 * Places a vector form XObject. Unlike the raster variant, writeAsPDF passes the raw-to-scaled
 * ratios multiplied by 1000 in the size arguments, instead of the scaled width and height.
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
	internal class VectorImageInvocation:AbstractImageInvocation,IContainsImageFormXObject
	{		
		private readonly VectorImageFormXObject _image;
		/// <summary>
		/// The default of 1 means unscaled. A ratio of 1.5 reaches invokeClippedImage as 1500.
		/// </summary>
		private float _rawToScaledRatioWidth = 1;
		private float _rawToScaledRatioHeight = 1;

		/// <summary>
		/// The X form object stored by this class.
		/// </summary>
		public VectorImageInvocation(VectorImageFormXObject image)
		{
			_image = image;
		}

		public VectorImageFormXObject getImageFormXObject()
		{
			return _image;
		}
		
		/// <summary>
		/// Must be called before writeAsPDF for the ratios to affect the written size.
		/// </summary>
		public void setRawToScaledRatios(float w,float h)
		{
			_rawToScaledRatioWidth = w;
			_rawToScaledRatioHeight = h;
		}
		
		public torbera.destinations.pdf.primitives.Name getUniqueName()
		{
			if(_image!=null)
				return _image.getName();
			else
				return null;
		}
		
		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			if(_scaledHeight == 0)
			{	
				_scaledHeight = _image.getHeightMps();
			}
			if(_scaledWidth == 0)
			{
				_scaledWidth = _image.getWidthMps();
			}
			// The scaled dimensions filled in above are not passed here. The size arguments come
			// only from the ratios, and the int cast truncates them toward zero, so 0.9996 becomes
			// 999.
			pts.invokeClippedImage(rc,
							       _image.getName(),
								   _xPositionMps,
								   _yPositionMps,
								   (int)(_rawToScaledRatioWidth*1000),
								   (int)(_rawToScaledRatioHeight*1000),
								   _rotation,
								   _clippingArea);
		}

	}
	

}
