/*
 * Base class for one placement of an image in PDF output. Callers set the position, scaled size,
 * rotation, clipping area and attribute source through the setters. A subclass's writeAsPDF then
 * reads these protected fields. Priority comes from the attribute source when that source
 * implements IHasPriority.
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
	internal abstract class AbstractImageInvocation:IWriteable2,IHasPriority
	{
		protected ClipRect _clippingArea;
		protected int _xPositionMps;
		protected int _yPositionMps;
		/// <summary>
		/// A zero here means the size was never set; both subclasses replace it with the image's
		/// own dimension when writing.
		/// </summary>
		protected int _scaledWidth;
		protected int _scaledHeight;
		protected eReferenceOrientation _rotation;
		protected ObjectWithAttributes _source;
		
		/// <summary>
		/// Write out the object.
		/// </summary>
		public abstract void writeAsPDF(RenderingContext rc, TextState pts);

		public void setAttributeSource(ObjectWithAttributes other)
		{
			_source = other;
		}

		public int getPriority()
		{
			// Returns -1 both when no source is set and when the source has no priority, so such
			// invocations rank lowest.
			if (_source == null)
			{
				return -1;//this object ranks lowest, unless the priority explicitly set.
			}
			if(_source is IHasPriority)
			{
				return ((IHasPriority)_source).getPriority();
			}
			else{
				return -1;//ranks lowest, 
			}
		}

		public void setX(int mps)
		{
			_xPositionMps = mps;
		}

		public void setY(int mps)
		{
			_yPositionMps = mps;
		}
		
		public void setScaledWidthAndHeight(int w,int h)
		{
			_scaledWidth = w;
			_scaledHeight = h;
		}

		public void setRotation(eReferenceOrientation e)
		{
			_rotation = e;
		}

		public void setClippingArea(ClipRect p)
		{
			_clippingArea = p;
		}
	}
	

}
