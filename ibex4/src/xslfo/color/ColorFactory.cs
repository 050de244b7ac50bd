/*
 * Builds FOColour objects, either from a colour string or from integer components turned into
 * lowercase "#rrggbb"; for example (255, 8, 0) becomes "#ff0800".
 */
using System;

namespace xslfo.color {
	/// <summary>
	/// Factory per la creazione di oggetti FOColour
	/// </summary>
	internal class ColorFactory {

		public static FOColour make(String s) {
			FOColour color = new FOColour(s);
			return color;
		}

		public static FOColour make(int r,int g,int b) {
			String rs = Convert.ToString(r,16);
			String gs = Convert.ToString(g,16);
			String bs = Convert.ToString(b,16);
			
			// Convert.ToString(…, 16) drops leading zeros, so single digits are padded; 8 becomes
			// "8" and then "08".
			if (rs.Length==1) {
				rs = "0"+rs;
			}
			if (gs.Length==1) {
				gs = "0"+gs;
			}
			if (bs.Length==1) {
				bs = "0"+bs;
			}
			
			String s = "#"+rs+gs+bs;
			
			return new FOColour(s);
		}
	}
}
