/*
 * Turns FO colour values into PDF colour operands. Accepted forms are "#rrggbb", "rgb(r,g,b)",
 * "rgb-icc(...)" and a fixed table of names. Each colour either goes to a RenderingContext with an
 * operator byte sequence, such as those in ColorIndependentCodes, or comes back as a list of
 * floats. The RenderingContext's document colour space picks the CMYK or the RGB path. A static
 * constructor fills two name caches once. A non-zero modifier on the colour lightens or darkens
 * the RGB components before they are scaled to the 0–1 range.
 */
using System;
using System.Text;
using torbera.constants;
using torbera.destinations.pdf;
using torbera.logging;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils.helpers;

namespace xslfo.color {
	/// <summary>
	/// Holds one named colour's components on the 0–255 scale, plus value, the operand string
	/// already scaled and formatted. Unmodified colours can then be written without reformatting.
	/// </summary>
	internal class PreCalculatedColor {
		public String value;
		public float red;
		public float green;
		public float blue;
	}

	internal class PDFColorFactory {
		/// <summary>
		/// Divisor that maps 0–255 components to the 0–1 range of PDF colour operands; for example
		/// 128 gives about 0.502.
		/// </summary>
		public const float RGB_RANGE = 255f;
		private const int PARTSREQUIREDFORRGB = 5;
		private const int PARTSREQUIREDFORCMYK = 9;

		/// <summary>
		/// A positive modifier divides by this factor, capped at 256 (100 gives 285.7, capped to
		/// 256). A negative modifier multiplies by it (100 gives 35).
		/// </summary>
		public const float LIGHTER_DARKER = 0.35f;

		/// <summary>
		/// Maps colour names to PreCalculatedColor objects; filled only in the static constructor
		/// and then only read.
		/// </summary>
		private static GenericMap cachedRGBColors = new GenericMap();

		/// <summary>
		/// Maps colour names to formatted strings of four CMYK operands already in the 0–1 range,
		/// so lookups use getString, not getObject.
		/// </summary>
		private static GenericMap cachedCMYKColors = new GenericMap();

		private PDFColorFactory() {
		}

		/// <summary>
		/// Runs once before the first use of the class, so both caches are complete before any
		/// lookup.
		/// </summary>
		static PDFColorFactory() {
			cachedRGBColors.Add("black",precompute(0f, 0f, 0f));
			cachedRGBColors.Add("silver",precompute("#C0C0C0"));
			cachedRGBColors.Add("gray",precompute("#808080"));
			cachedRGBColors.Add("white",precompute(255f, 255f, 255f));
			cachedRGBColors.Add("maroon",precompute("#800000"));
			cachedRGBColors.Add("red",precompute(255f, 0f, 0f));
			cachedRGBColors.Add("purple",precompute("#800080"));
			cachedRGBColors.Add("fuchsia",precompute("#FF00FF"));
			cachedRGBColors.Add("green",precompute("#008000"));
			cachedRGBColors.Add("lime",precompute("#00FF00"));
			cachedRGBColors.Add("olive",precompute("#808000"));
			cachedRGBColors.Add("yellow",precompute(255f, 255f, 0f));
			cachedRGBColors.Add("navy",precompute("#000080"));
			cachedRGBColors.Add("blue",precompute(0f, 0f, 255f));
			cachedRGBColors.Add("teal",precompute("#008080"));
			cachedRGBColors.Add("aqua",precompute("#00FFFF"));
			cachedRGBColors.Add("lightGray",precompute(192f, 192f, 192f));
			cachedRGBColors.Add("darkGray",precompute(64f, 64f, 64f));
			cachedRGBColors.Add("pink",precompute(255f, 175f, 175f));
			cachedRGBColors.Add("orange",precompute(255f, 200f, 0f));
			cachedRGBColors.Add("magenta",precompute(255f, 0f, 255f));
			cachedRGBColors.Add("cyan",precompute(0f, 255f, 255f));

			cachedCMYKColors.Add("black",compute(1f, 1f, 1f, 1f));
			cachedCMYKColors.Add("red",compute(0f, 1f, 1f, 0f));
			cachedCMYKColors.Add("blue",compute(0.7f, 1f, 0f, 0f));
		}

		/// <summary>
		/// Keeps the raw 0–255 components for later lightening or darkening, next to the
		/// pre-formatted string.
		/// </summary>
		private static PreCalculatedColor precompute(float r,float g,float b) {
			PreCalculatedColor p = new PreCalculatedColor();
			
			p.red = r;
			p.green = g;
			p.blue = b;
			p.value = compute(r, g, b);
			
			return p;
		}

		/// <summary>
		/// Scales each component by 1/255 and formats it with ByteHelper.NZFormat. The result
		/// begins with a space, so it can follow earlier output directly; for example 192 becomes
		/// about 0.753.
		/// </summary>
		private static String compute(float r,float g,float b) {
			StringBuilder color = new StringBuilder();

			 String red = Convert.ToString((r / RGB_RANGE), ByteHelper.NZFormat);
			 String green = Convert.ToString((g / RGB_RANGE), ByteHelper.NZFormat);
			 String blue = Convert.ToString((b / RGB_RANGE), ByteHelper.NZFormat);

			color.AppendFormat(" ").Append(red).Append(" ").Append(green).Append(" ").Append(blue);
			return color.ToString();
		}

		/// <summary>
		/// CMYK values are taken as already in 0–1 and are formatted without scaling, each with a
		/// leading space.
		/// </summary>
		private static String compute(float c,float m,float y,float k) {
			 String i_c = Convert.ToString(c, ByteHelper.NZFormat);
			 String i_m = Convert.ToString(m, ByteHelper.NZFormat);
			 String i_y = Convert.ToString(y, ByteHelper.NZFormat);
			 String i_k = Convert.ToString(k, ByteHelper.NZFormat);

			StringBuilder a = new StringBuilder();
			a.Append(" ").Append(i_c).Append(" ").Append(i_m).Append(" ").Append(i_y).Append(" ").Append(i_k);
			return a.ToString();
		}

		/// <summary>
		/// Reads two hex digits at offsets 1, 3 and 5 and skips the '#'; for example "#800000"
		/// gives 128, 0 and 0. The string needs at least seven characters.
		/// </summary>
		private static PreCalculatedColor precompute(String hexcode) {
			float r = (Convert.ToInt32(hexcode.Substring(1, 2), 16));
			float g = (Convert.ToInt32(hexcode.Substring(3, 2), 16));
			float b = (Convert.ToInt32(hexcode.Substring(5, 2), 16));
			
			return precompute(r, g, b);
		}

		private static String compute(String hexcode) {
			float r = (Convert.ToInt32(hexcode.Substring(1, 2), 16));
			float g = (Convert.ToInt32(hexcode.Substring(3, 2), 16));
			float b = (Convert.ToInt32(hexcode.Substring(5, 2), 16));

			return compute(r, g, b);
		}
	
		/// <summary>
		/// Writes the colour's operands and then instruction into rc. A value that cannot be read
		/// writes nothing and may log a warning.
		/// </summary>
		public static void insertColorInstruction(RenderingContext rc, FOColour color, byte[] instruction) {
			eDocumentColorSpace space = rc.getDocumentColorSpace();
			
			if (space == eDocumentColorSpace.CMYK) {
				insertColorInstructionCMYK(rc, color, instruction);
			} else {
				insertColorInstructionRGB(rc, color, instruction);
			}
		}

		/// <summary>
		/// Same dispatch as insertColorInstruction, but the operands come back as floats in a list
		/// instead of being written.
		/// </summary>
		public static GenericList getColorVector(RenderingContext rc, FOColour color) {
			eDocumentColorSpace space = rc.getDocumentColorSpace();

			if (space == eDocumentColorSpace.CMYK) {
				return getColorVectorCMYK(color);
			} else {
				return getColorVectorRGB(color);
			}
		}

		/// <summary>
		/// Handles rgb-icc values and names found in cachedCMYKColors; any other value only logs a
		/// warning.
		/// </summary>
		private static void insertColorInstructionCMYK(RenderingContext rc, FOColour color, byte[] instruction) {
			 String c = color.getValue();
			
			color.getModifier();
			if (c.StartsWith("rgb-icc(")) {
				// può essere rgb o cmyk
				 char[] tokenizers = { ',', '(', ')' };
				// For example "rgb-icc(255,0,0,cmyk,0,1,1,0)" splits into "rgb-icc", the three RGB
				// parts, "cmyk", the four CMYK parts and a trailing empty string from the closing
				// parenthesis, ten parts in all.
				String[] datas = c.Split(tokenizers);
				
				// At least five parts are needed so that the model name at index 4 exists.
				if (datas != null && datas.Length >= 5 && "rgb-icc".Equals(datas[0])) {
					int i;

					for (i = 0; i < datas.Length; i++) {
						datas[i] = datas[i].Trim();
					}
					
					String model = datas[4];

					// With the rgb model, the three RGB parts are scaled by 1/255 and written at
					// PDFReal's default precision.
					if ("rgb".Equals(model)) {
						float r = 0;
						float g = 0;
						float b = 0;
						try {
							r = Convert.ToSingle(datas[1], ByteHelper.NZFormat);
							g = Convert.ToSingle(datas[2], ByteHelper.NZFormat);
							b = Convert.ToSingle(datas[3], ByteHelper.NZFormat);
						} catch (Exception fnfe) {
							Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red", fnfe);
							r = 256;
						}
						rc.space();
						PDFReal.getBytes(rc, r / RGB_RANGE);
						rc.space();
						PDFReal.getBytes(rc, g / RGB_RANGE);
						rc.space();
						PDFReal.getBytes(rc, b / RGB_RANGE);
						rc.space();
						rc.write(instruction);
					} else if ("cmyk".Equals(model)) {
						// The cmyk model needs the four parts at indexes 5–8, which are written as
						// parsed. With fewer than nine parts nothing is written.
						if (datas.Length >= 9) {
							float cc = 0;
							float m = 0;
							float y = 0;
							float k = 0;
							try {
								cc = Convert.ToSingle(datas[5], ByteHelper.NZFormat);
								m = Convert.ToSingle(datas[6], ByteHelper.NZFormat);
								y = Convert.ToSingle(datas[7], ByteHelper.NZFormat);
								k = Convert.ToSingle(datas[8], ByteHelper.NZFormat);
							} catch (Exception fnfe) {
								Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red", fnfe);
								m = 256;
							}
							rc.space();
							PDFReal.getBytes(rc, cc);
							rc.space();
							PDFReal.getBytes(rc, m);
							rc.space();
							PDFReal.getBytes(rc, y);
							rc.space();
							PDFReal.getBytes(rc, k);
							rc.space();
							rc.write(instruction);
						}
					}
				}
			} else {
				 // The cached string already starts with a space, so the output reads " c m y k"
				 // followed by a space and the operator.
				 String val = cachedCMYKColors.getString(color.getValue());

				if (val != null) {
					rc.write(val).write(" ").write(instruction);
				} else {
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid CMYK color ");
				}
			}
		}

		/// <summary>
		/// A null colour or null value writes nothing. The branches below handle "#" hex, "rgb("
		/// and named colours in that order.
		/// </summary>
		private static void insertColorInstructionRGB(RenderingContext rc, FOColour color, byte[] instruction) {
			if (color == null) {
				return;
			}

			 String val = color.getValue();
			 short modifier = color.getModifier();

			if (val == null) {
				return;
			}

			// The user agent's DecimalsOnRGBColor sets the precision of the hex and rgb( outputs.
			DocumentUserAgent uag = rc.getUserAgent();

			// Only the first seven characters are read; for example "#FF8000" gives 255, 128 and
			// 0, written as 1, about 0.502 and 0.
			if (val[0] == '#' && val.Length >= 7) {
				float r = 0;
				float g = 0;
				float b = 0;
				try {
					r = Convert.ToInt32(val.Substring(1, 2), 16);
					g = Convert.ToInt32(val.Substring(3, 2), 16);
					b = Convert.ToInt32(val.Substring(5, 2), 16);
				} catch (Exception fnfe) {
					Logger.getLogger().warning("Cannot convert " + val + " to a color, using red", fnfe);
					r = 256;
				}

				// Example: 128 darkened is 128 × 0.35 = 44.8, about 0.176 after scaling. 128
				// lightened is 128 / 0.35 = 365.7, capped at 256.
				if (modifier > 0) {
					r = Math.Min(256f, r / LIGHTER_DARKER);
					g = Math.Min(256f, g / LIGHTER_DARKER);
					b = Math.Min(256f, b / LIGHTER_DARKER);
				} else if (modifier < 0) {
					r = Math.Max(0f, r * LIGHTER_DARKER);
					g = Math.Max(0f, g * LIGHTER_DARKER);
					b = Math.Max(0f, b * LIGHTER_DARKER);
				}
				rc.space();
				PDFReal.getBytes(rc, r / RGB_RANGE, uag.DecimalsOnRGBColor);
				rc.space();
				PDFReal.getBytes(rc, g / RGB_RANGE, uag.DecimalsOnRGBColor);
				rc.space();
				PDFReal.getBytes(rc, b / RGB_RANGE, uag.DecimalsOnRGBColor);
				rc.space();
				rc.write(instruction);
			} else if (val.StartsWith("rgb(")) {
				int reallen = val.Length;
				int start = "rgb(".Length;

				 // Takes everything between "rgb(" and the last character; for example
				 // "rgb(10,20,30)" has length 13, and Substring(4, 8) gives "10,20,30".
				 String sub = val.Substring(start, reallen - 5);
				 String[] splitted = sub.Split(new char[] { ',' });

				// Exactly three comma-separated parts are required, or the value is logged and
				// nothing is written.
				if (splitted.Length != 3) {
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid RGB color ");
					return;
				}

				// Any exception raised in this block is caught and dropped without logging.
				try {
					float r = 0;
					float g = 0;
					float b = 0;
					try {
						// Parts are read as decimal integers, not hex.
						r = Convert.ToInt32(splitted[0]);
						g = Convert.ToInt32(splitted[1]);
						b = Convert.ToInt32(splitted[2]);
					} catch (Exception) {
						Logger.getLogger().warning("Cannot convert " + val + " to a color, using red");
						r = 256;
					}

					if (modifier > 0) {
						r = Math.Min(256f, r / LIGHTER_DARKER);
						g = Math.Min(256f, g / LIGHTER_DARKER);
						b = Math.Min(256f, b / LIGHTER_DARKER);
					} else if (modifier < 0) {
						r = Math.Max(0f, r * LIGHTER_DARKER);
						g = Math.Max(0f, g * LIGHTER_DARKER);
						b = Math.Max(0f, b * LIGHTER_DARKER);
					}

					rc.space();
					PDFReal.getBytes(rc, r / RGB_RANGE, uag.DecimalsOnRGBColor);
					rc.space();
					PDFReal.getBytes(rc, g / RGB_RANGE, uag.DecimalsOnRGBColor);
					rc.space();
					PDFReal.getBytes(rc, b / RGB_RANGE, uag.DecimalsOnRGBColor);
					rc.space();
					rc.write(instruction);
				} catch (Exception) {
				}
			} else {
				 // Names are matched as keys of cachedRGBColors, exactly as given in the colour
				 // value.
				 PreCalculatedColor p = (PreCalculatedColor) cachedRGBColors.getObject(color.getValue());

				if (p != null) {
					// Unmodified colours reuse the pre-formatted string. Modified ones are rebuilt
					// from the stored 0–255 components and written at PDFReal's default precision,
					// not at DecimalsOnRGBColor.
					if (modifier == 0) {
						rc.write(p.value).write(" ").write(instruction);
					} else {
						float r = p.red;
						float g = p.green;
						float b = p.blue;
						if (modifier > 0) {
							r = Math.Min(256f, r / LIGHTER_DARKER);
							g = Math.Min(256f, g / LIGHTER_DARKER);
							b = Math.Min(256f, b / LIGHTER_DARKER);
						} else if (modifier < 0) {
							r = Math.Max(0f, r * LIGHTER_DARKER);
							g = Math.Max(0f, g * LIGHTER_DARKER);
							b = Math.Max(0f, b * LIGHTER_DARKER);
						}
						rc.space();
						PDFReal.getBytes(rc, r / 255);
						rc.space();
						PDFReal.getBytes(rc, g / 255);
						rc.space();
						PDFReal.getBytes(rc, b / 255);
						rc.space();
						rc.write(instruction);
					}
				} else {
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid RGB color ");
				}
			}

		}

		/// <summary>
		/// Returns three floats for the rgb-icc rgb model, scaled by 1/255, and four for the cmyk
		/// model, as parsed. Any other value gives an empty list, and values that do not start with
		/// "rgb-icc(" also log a warning.
		/// </summary>
		private static GenericList getColorVectorCMYK(FOColour color) {
			GenericList colors = new GenericList();
			
			 String c = color.getValue();
			
			color.getModifier();
			if (c.StartsWith("rgb-icc(")) {
				// può essere rgb o cmyk
				 char[] tokenizers = { ',', '(', ')' };
				String[] datas = c.Split(tokenizers);
				
				if (datas != null && datas.Length >= 5 && "rgb-icc".Equals(datas[0])) {
					int i;
					for (i = 0; i < datas.Length; i++) {
						datas[i] = datas[i].Trim();
					}
					String model = datas[4];

					if ("rgb".Equals(model)) {
						float r = 0;
						float g = 0;
						float b = 0;
						try {
							r = Convert.ToSingle(datas[1], ByteHelper.NZFormat);
							g = Convert.ToSingle(datas[2], ByteHelper.NZFormat);
							b = Convert.ToSingle(datas[3], ByteHelper.NZFormat);
						} catch (Exception fnfe) {
							Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red", fnfe);
							r = 256;
						}
						colors.Add(r / RGB_RANGE);
						colors.Add(g / RGB_RANGE);
						colors.Add(b / RGB_RANGE);
					} else if ("cmyk".Equals(model)) {
						if (datas.Length >= 9) {
							float cc = 0;
							float m = 0;
							float y = 0;
							float k = 0;
							try {
								cc = Convert.ToSingle(datas[5], ByteHelper.NZFormat);
								m = Convert.ToSingle(datas[6], ByteHelper.NZFormat);
								y = Convert.ToSingle(datas[7], ByteHelper.NZFormat);
								k = Convert.ToSingle(datas[8], ByteHelper.NZFormat);
							} catch (Exception fnfe) {
								Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red", fnfe);
								m = 256;
							}
							colors.Add(cc);
							colors.Add(m);
							colors.Add(y);
							colors.Add(k);
						}
					}
				}
			} else {
				Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid CMYK color ");
			}

			return colors;
		}

		/// <summary>
		/// A null colour or null value gives an empty list. "#" hex values are parsed. Any other
		/// string, including "rgb(...)", is looked up in cachedRGBColors, and a miss logs a warning
		/// and gives an empty list.
		/// </summary>
		private static GenericList getColorVectorRGB(FOColour color) {
			GenericList colors = new GenericList();

			if (color == null) {
				return colors;
			}

			String val = color.getValue();
			short modifier = color.getModifier();

			if (val == null) {
				return colors;
			}

			if (val[0] == '#' && val.Length >= 7) {
				float r = 0;
				float g = 0;
				float b = 0;
				try {
					r = (Convert.ToInt32(val.Substring(1, 2), 16));
					g = (Convert.ToInt32(val.Substring(3, 2), 16));
					b = (Convert.ToInt32(val.Substring(5, 2), 16));
				} catch (Exception fnfe) {
					Logger.getLogger().warning("Cannot convert " + val + " to a color, using red", fnfe);
					r = 256;
				}

				if (modifier > 0) {
					r = Math.Min(256f, r / LIGHTER_DARKER);
					g = Math.Min(256f, g / LIGHTER_DARKER);
					b = Math.Min(256f, b / LIGHTER_DARKER);
				} else if (modifier < 0) {
					r = Math.Max(0f, r * LIGHTER_DARKER);
					g = Math.Max(0f, g * LIGHTER_DARKER);
					b = Math.Max(0f, b * LIGHTER_DARKER);
				}

				// Values fall in 0–1, except that a lightened component capped at 256 gives
				// 256/255, about 1.004.
				colors.push_back(r / RGB_RANGE);
				colors.push_back(g / RGB_RANGE);
				colors.push_back(b / RGB_RANGE);
			} else {
				 PreCalculatedColor p = (PreCalculatedColor) cachedRGBColors.getObject(color.getValue());

				if (p != null) {
					float r = p.red;
					float g = p.green;
					float b = p.blue;

					if (modifier > 0) {
						r = Math.Min(256f, r / LIGHTER_DARKER);
						g = Math.Min(256f, g / LIGHTER_DARKER);
						b = Math.Min(256f, b / LIGHTER_DARKER);
					} else if (modifier < 0) {
						r = Math.Max(0f, r * LIGHTER_DARKER);
						g = Math.Max(0f, g * LIGHTER_DARKER);
						b = Math.Max(0f, b * LIGHTER_DARKER);
					}
					
					colors.push_back(r / RGB_RANGE);
					colors.push_back(g / RGB_RANGE);
					colors.push_back(b / RGB_RANGE);
				} else {
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid RGB color ");
				}
			}

			return colors;
		}
	}
}
