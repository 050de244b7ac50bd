using System;
using ibex4.regularex;
using ibex4.utils.helpers;

namespace ibex4.svg
{
	/// <summary>
	/// a rectangle in svg user space, held as its top left corner and size. Also
	/// holds the number parsing and formatting the svg code shares, which always
	/// uses "." as the decimal point whatever the culture.
	/// </summary>
	internal class SvgRect
	{
		/// <summary>
		/// Callers compare against this instance to mean "no rectangle".
		/// </summary>
		public static readonly SvgRect Empty = new SvgRect(0, 0, 0, 0);

		public float x;
		public float y;
		public float width;
		public float height;

		public SvgRect( float ax, float ay, float awidth, float aheight )
		{
			x = ax;
			y = ay;
			width = awidth;
			height = aheight;
		}

		/// <summary>
		/// Reads the css clip shape that follows "rect(": "top, right, bottom, left)",
		/// where right and bottom are measured from the left and top edges, so
		/// "10, 110, 60, 20)" gives x=20 y=10 width=90 height=50. An "auto" offset
		/// counts as 0 and a trailing "px" is ignored.
		/// </summary>
		public SvgRect( string offsets )
		{
			string[] parts = RegexWrapper.getTokens(offsets.Replace(")", " "));
			float[] values = new float[4];
			for (int i = 0; i < values.Length && i < parts.Length; i++)
			{
				if (!"auto".Equals(parts[i]))
				{
					values[i] = parseToFloat(StringHelper.removeTrailing(parts[i], "px"));
				}
			}
			x = values[3];
			y = values[0];
			width = values[1] - values[3];
			height = values[2] - values[0];
		}

		public float getX()
		{
			return x;
		}

		public float getY()
		{
			return y;
		}

		public float getWidth()
		{
			return width;
		}

		public float getHeight()
		{
			return height;
		}

		/// <summary>
		/// "1.5" gives 1.5 in any culture. Text that is not a number throws.
		/// </summary>
		public static float parseToFloat( string s )
		{
			return Convert.ToSingle(s.Trim(), ByteHelper.NZFormat);
		}

		/// <summary>
		/// 1.5f gives "1.5" and 15f gives "15", in any culture.
		/// </summary>
		public static string parseToString( float f )
		{
			return f.ToString(ByteHelper.NZFormat);
		}
	}
}
