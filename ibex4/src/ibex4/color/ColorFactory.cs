using System;

namespace ibex4.color
{
	using ibex4.properties;
	using ibex4.collections;

	///<summary>
	/// Color factory builds new 'colors' based on the color name specified. Color factory
	/// only re-creates a color if it doesn't already exist.
	///</summary>
	internal abstract class ColorFactory
	{

		/// <summary>
		/// Shared by every thread; all access goes through _lock.
		/// </summary>
		private static GenericMap _color_map = new GenericMap();
        private static byte[] _lock = new byte[0];
		
		/// <summary>
		/// if  the factory hasn't already created a color with the given colorname then 
		/// create a color (done in the colordata).
		/// 
		/// Otherwise return the pre-existing color. This helps keeps memory down
		/// 
		/// </summary>
		public static FOColour make(string color_string)
		{
			FOColour c;
			// Lookup and insert happen under one lock so two threads asking for the same string
			// share one instance.
			lock (_lock)
			{
				if (_color_map.Contains(color_string))
				{
					c = (FOColour) _color_map.getObject(color_string);
				}
				else
				{
					// Cached colours always carry shades, so darker() and lighter() on them are
					// never null.
					FOColour p_color = new FOColour(color_string, true);
					_color_map.setObject(color_string, p_color);
					c = p_color;
				}
			}
			return c;
		}


        /// <summary>
        /// Builds "#rrggbb" with two lower-case hex digits per part, e.g. (255, 8, 0) gives
        /// "#ff0800", so equal triples hit the same cache entry. Values over 255 give more than two
        /// digits.
        /// </summary>
        public static FOColour make(int r, int g, int b)
        {
            string R = Convert.ToString(r, 16);
            string G = Convert.ToString(g, 16);
            string B = Convert.ToString(b, 16);
            if (R.Length == 1) R = "0" + R;
            if (G.Length == 1) G = "0" + G;
            if (B.Length == 1) B = "0" + B;
            string colorstring =  "#" + R + G + B;
            return make(colorstring);
		}

	}
}
