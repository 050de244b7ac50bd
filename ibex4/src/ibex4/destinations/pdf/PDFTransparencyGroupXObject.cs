/*
 * A named XObject, with names starting "tg", that wraps one child XObject set through
 * setImageXObject and reports it as its dependent object. It declares no font use. Its width and
 * height come from the child only when that child is a BitmapImageXObject; with no child or any
 * other child type, both are 0.
 */
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
	using System;
	
	using logging;
	using ibex4.interfaces;
	using primitives;
	using collections;

    class PDFTransparencyGroupXObject : XObject
	{
		XObject _child_image;
		public PDFTransparencyGroupXObject (int number) :
			base(number)
		{
		}

		public void setImageXObject (XObject child)
		{
			_child_image = child;
		}

		public override XObject getDependendentObject ()
		{
			return _child_image;
		}

		override protected bool getUsesFonts ()
		{
			return false;
		}

		public override String getPrefixForUniqueName()
		{
			return "tg";
		}

		public int getHeightMps ()
		{
			if (_child_image == null) {
				return 0;
			}
			if (_child_image is BitmapImageXObject) {
				BitmapImageXObject bi = (BitmapImageXObject)_child_image;
				return bi.getHeightMps ();
			}
			return 0;
		}

		public int getWidthMps ()
		{
			if (_child_image == null) {
				return 0;
			}
			if (_child_image is BitmapImageXObject) {
				BitmapImageXObject bi = (BitmapImageXObject)_child_image;
				return bi.getWidthMps ();
			}
			return 0;
		}
	}
}
