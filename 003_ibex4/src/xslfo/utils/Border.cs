using System;

using xslfo.constants;
using xslfo.color;
namespace xslfo.utils
{
	
	/// <summary>
	/// A simple class to define a border.
	/// </summary>
	class Border:ICloneable
	{
		public int _width;
		public eBorderStyle _style;
		public FOColour _color;

		public Border(eBorderStyle style, int width, FOColour color)
		{
			this._style = style;
			this._width = width;
			this._color = color;
		}

		public object Clone()
		{
			Border b = null;
			// The shallow copy shares nothing mutable except the colour, which is cloned so that
			// changing a copy's colour leaves the original unchanged.
			b = (Border) this.MemberwiseClone();
			if (this._color != null) {
				b._color = (FOColour) this._color.Clone();
			}
			return b;
		}

		public void dump(torbera.logging.Logger l, int colno)
		{
			l.debug(" col=" + colno + " width=" + this._width + " style=" + this._style);
		}
	}
}
