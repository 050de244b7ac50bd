using System;

using ibex4.constants;
using ibex4.color;
namespace ibex4.utils
{
	
	/// <summary>
	/// A simple class to define a border.
	/// </summary>
	class Border:ICloneable
	{
		public int _width;
		public border_style _style;
		public FOColour _color;

		public Border(border_style style, int width, FOColour color)
		{
			this._style = style;
			this._width = width;
			this._color = color;
		}

		public object Clone()
		{
			Border b = null;
			// The shallow copy shares the colour; FOColour has no setters, so changing a copy
			// cannot change the original.
			b = (Border) this.MemberwiseClone();
			return b;
		}

		public void dump(ibex4.logging.Logger l, int colno)
		{
			l.debug(" col=" + colno + " width=" + this._width + " style=" + this._style);
		}
	}
}
