/*
 * Turns an FOColour into PDF colour operands or into numeric vectors, choosing RGB or CMYK from
 * the rendering context's document colour space. Operands are written to the RenderingContext as
 * space-separated values followed by the caller's instruction bytes. The RGB path accepts hex
 * codes, with "#rgb" shorthand widened first, then rgb() and rgb-icc() notation, then named
 * colours held in a static cache. The CMYK path accepts rgb-icc values in rgb or cmyk mode and a
 * few named CMYK colours. Parse failures log a warning and fall back, and unknown colours write
 * nothing.
 */
using System;
using System.Text;

namespace ibex4.color
{
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.destinations.pdf;
	using ibex4.logging;
	using ibex4.renderer;
	using ibex4.utils.helpers;
	using ibex4.regularex;

	/// <summary>
	/// Keeps a named colour's 0-255 channels next to its ready-made operand string. The unshaded
	/// case writes the string as is, and shaded cases recompute from the channels.
	/// </summary>
	internal class PreCalculatedColor
	{
		public string value;
		public float red;
		public float green;
		public float blue;
	}

	///<summary>
	/// Convert an FO:Color into PDF Color commands
	///</summary>
	internal class PDFColorFactory 
	{	
		/// <summary>
		/// Divisor that maps 0-255 channels onto the 0-1 range used for written operands, so 128
		/// becomes about 0.502.
		/// </summary>
		public const float RGB_RANGE = 255.0f;
		/// <summary>
		/// An rgb-icc value in rgb mode needs the function name, three channels and the mode word
		/// at index 4.
		/// </summary>
		private const int PARTSREQUIREDFORRGB = 5;
		/// <summary>
		/// Cmyk mode needs those five parts plus four components at indexes 5 to 8.
		/// </summary>
		private const int PARTSREQUIREDFORCMYK = 9;
		/// <summary>
		/// Shading factor: the darker paths multiply channels by it, and the named-colour lighter
		/// path divides by it.
		/// </summary>
		public const float LIGHTER_DARKER = 0.35f;

		/// <summary>
		/// Lookups pass FOColour.getValue(), which is lowercased, so only lowercase keys can match.
		/// </summary>
		private static GenericMap cachedRGBColors = new GenericMap();
		private static GenericMap cachedCMYKColors = new GenericMap();

		// to prevent construction
		private PDFColorFactory()
		{ }
		
		/// <summary>
		/// Fills both caches once, before either cache is first used.
		/// </summary>
		static PDFColorFactory()
		{
			cachedRGBColors.Add("black",precompute(0f,0f,0f));
			cachedRGBColors.Add("silver",precompute("#C0C0C0"));
			cachedRGBColors.Add("gray",precompute("#808080"));
			cachedRGBColors.Add("white",precompute(RGB_RANGE,RGB_RANGE,RGB_RANGE));
			cachedRGBColors.Add("maroon",precompute("#800000"));
			cachedRGBColors.Add("red",precompute(RGB_RANGE,0f,0f));
			cachedRGBColors.Add("purple",precompute("#800080"));
			cachedRGBColors.Add("fuchsia",precompute("#FF00FF"));
			cachedRGBColors.Add("green",precompute("#008000"));
			cachedRGBColors.Add("lime",precompute("#00FF00"));
			cachedRGBColors.Add("olive",precompute("#808000"));
			cachedRGBColors.Add("yellow",precompute(RGB_RANGE,RGB_RANGE,0f));
			cachedRGBColors.Add("navy",precompute("#000080"));
			cachedRGBColors.Add("blue",precompute(0f,0f,RGB_RANGE));
			cachedRGBColors.Add("teal",precompute("#008080"));
			cachedRGBColors.Add("aqua",precompute("#00FFFF"));
			cachedRGBColors.Add("lightgray",precompute(192f,192f,192f));
			cachedRGBColors.Add("lightgrey",precompute(192f,192f,192f));
			cachedRGBColors.Add("darkgray",precompute(192f,192f,192f));
			cachedRGBColors.Add("darkgrey",precompute(192f,192f,192f));
			cachedRGBColors.Add("pink",precompute(RGB_RANGE,175f,175f));
			cachedRGBColors.Add("orange",precompute(RGB_RANGE,200f,0f));
			cachedRGBColors.Add("magenta",precompute(RGB_RANGE,0f,RGB_RANGE));
			cachedRGBColors.Add("cyan",precompute(0f,RGB_RANGE,RGB_RANGE));

			// CMYK entries are given already in the 0-1 range and are written without scaling,
			// unlike the RGB entries.
			cachedCMYKColors.Add("black",compute(1f,1f,1f,1f));
			cachedCMYKColors.Add("red",compute(0f,1f,1f,0f));
			cachedCMYKColors.Add("blue",compute(0.7f,1f,0f,0f));

		}

		/// <summary>
		/// Stores the raw channels and the formatted operand string built from them.
		/// </summary>
		private static PreCalculatedColor precompute(float r, float g, float b)
		{
			PreCalculatedColor p_color = new PreCalculatedColor();
			p_color.red = r;
			p_color.green = g;
			p_color.blue = b;
			p_color.value = compute(r,g,b);
			return p_color;
		}


		/// <summary>
		/// Produces a leading space, then the three channels each divided by RGB_RANGE and
		/// formatted with NZFormat, separated by spaces. The leading space lets callers append the
		/// string directly after earlier output.
		/// </summary>
		private static string compute(float r, float g, float b)
		{
			StringBuilder buffer = new StringBuilder(); 
			string R = Convert.ToString(r/RGB_RANGE,ByteHelper.NZFormat);
			string G = Convert.ToString(g/RGB_RANGE,ByteHelper.NZFormat);
			string B = Convert.ToString(b/RGB_RANGE,ByteHelper.NZFormat);		

			buffer.AppendFormat(" ");
			buffer.Append(R).Append(" ").Append(G).Append(" ").Append(B);
			
			return buffer.ToString();
		}



		
		/// <summary>
		/// Uses the same layout for four components, but does not scale them.
		/// </summary>
		private static string compute(float c, float m, float y, float k)
		{
			string C = Convert.ToString(c,ByteHelper.NZFormat);
			string M = Convert.ToString(m,ByteHelper.NZFormat);
			string Y = Convert.ToString(y,ByteHelper.NZFormat);
			string K = Convert.ToString(k,ByteHelper.NZFormat);

			StringBuilder buffer = new StringBuilder();
			buffer.Append(" ").Append(C).Append(" ").Append(M).Append(" ").Append(Y).Append(" ").Append(K);
			return buffer.ToString();
		}


		/// <summary>
		/// Expects "#" followed by six hex digits and reads the pairs at offsets 1, 3 and 5, so
		/// "#1a2b3c" gives 26, 43 and 60. A shorter string throws from Substring.
		/// </summary>
		private static PreCalculatedColor precompute(string hexcode)
		{
			// chops down the 'hex code' such as #ff0000 and computes the red green and blue parts
			// 
			float r = Convert.ToInt32(hexcode.Substring(1,2),16);
			float g = Convert.ToInt32(hexcode.Substring(3,2),16);
			float b = Convert.ToInt32(hexcode.Substring(5,2),16);
			return precompute(r,g,b);
		}
		
		private static string compute(string hexcode)
		{
			// chops down the 'hex code' such as #ff0000 and computes the red green and blue parts
			// 
			float r = Convert.ToInt32(hexcode.Substring(1,2),16);
			float g = Convert.ToInt32(hexcode.Substring(3,2),16);
			float b = Convert.ToInt32(hexcode.Substring(5,2),16);

			return compute(r,g,b);
			
		}
		
		/// <summary>
		/// Writes the colour's operands and then the instruction to rc. Any colour space other than
		/// CMYK takes the RGB path.
		/// </summary>
		public static void insertColorInstruction(RenderingContext rc, FOColour color, byte[] instruction)
		{
			constants.eDocumentColorSpace cspace = rc.getDocumentColorSpace();

			if(cspace == eDocumentColorSpace.CMYK)
			{
				insertColorInstructionCMYK(rc,color,instruction);
			}
			else
			{
				// RGB is default
				insertColorInstructionRGB(rc,color,instruction); 
			}
		}

		/// <summary>
		/// Returns 0-1 values: three for RGB, and three or four for CMYK depending on the rgb-icc
		/// mode.
		/// </summary>
		public static float[] getColorVector(RenderingContext rc, FOColour color)
		{
			constants.eDocumentColorSpace cspace = rc.getDocumentColorSpace();

			if(cspace == eDocumentColorSpace.CMYK)
			{
				return getColorVectorCMYK(color);
			}

			// RGB is default
			return getColorVectorRGB(color); 
		}

		// CMYK 
		
		private static void insertColorInstructionCMYK(RenderingContext rc, FOColour color, byte[] instruction)
		{
			// getValue lowercases the string, so the prefix tests below compare against lowercase
			// text.
			string value = color.getValue();
			short modifier = color.getModifier();

			if(value.StartsWith("rgb-icc("))
			{
				char[] delimiters = new char[]{',','(',')'};
				// The indexes used below expect the function name at 0, the channels at 1 to 3,
				// the mode word at 4 and, in cmyk mode, the four components at 5 to 8.
				string[] parts = StringHelper.Split(value,delimiters);

				if(parts != null && parts.Length >= PARTSREQUIREDFORRGB)
				{
					if("rgb-icc".Equals(parts[0]))
					{
						int i=0;
						for(i=0;i<parts.Length;i++)
						{
							// Trimming keeps spaces after commas from affecting the mode
							// comparison or the number parsing.
							parts[i] = parts[i].Trim();
						}
						string mode = parts[4];
						// A mode other than rgb or cmyk writes nothing and logs nothing.
						if("rgb".Equals(mode))
						{
							float r = 0;
							float g = 0;
							float b = 0;
							try
							{
								// Channels are parsed as floats and divided by RGB_RANGE when
								// written, so 255 is written as 1.
								r = Convert.ToSingle(parts[1],ByteHelper.NZFormat);
								g = Convert.ToSingle(parts[2],ByteHelper.NZFormat);
								b = Convert.ToSingle(parts[3],ByteHelper.NZFormat);
							}
							catch(Exception e)
							{
								Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red",e);
								r=256.0f;
							}
							// Each operand is preceded by a space, and one more space comes before
							// the instruction, which keeps the tokens apart.
							rc.space();
							PDFReal.getBytes(rc,r/RGB_RANGE);
							rc.space();
							PDFReal.getBytes(rc,g/RGB_RANGE);
							rc.space();
							PDFReal.getBytes(rc,b/RGB_RANGE);
							rc.space();
							rc.write(instruction);
						}
						else if("cmyk".Equals(mode) && parts.Length >= PARTSREQUIREDFORCMYK)
						{
							float c = 0;
							float m = 0;
							float y = 0;
							float k = 0;
							try
							{
								c = Convert.ToSingle(parts[5],ByteHelper.NZFormat);
								m = Convert.ToSingle(parts[6],ByteHelper.NZFormat);
								y = Convert.ToSingle(parts[7],ByteHelper.NZFormat);
								k = Convert.ToSingle(parts[8],ByteHelper.NZFormat);
							}
							catch(Exception e)
							{
								Logger.getLogger().warning("Cannot convert " + color.getValue() + " to a color CMYK, using red",e);
								m=256;
							}
							rc.space();
							// CMYK components are written unscaled, so they are expected to be in
							// 0-1 already.
							PDFReal.getBytes(rc,c);
							rc.space();
							PDFReal.getBytes(rc,m);
							rc.space();
							PDFReal.getBytes(rc,y);
							rc.space();
							PDFReal.getBytes(rc,k);
							rc.space();
							rc.write(instruction);
						}
					}
				}

			}
			else
			{
				// look up a precalculated value
				string x = cachedCMYKColors.getString(color.getValue());
				// Any value that is not rgb-icc must be a CMYK cache key. The cached string
				// already starts with a space, so only one space is added before the instruction.
				if(x != null)
				{
					rc.write(x).write(" ").write(instruction);
				}
				else
				{
					// For an unknown name, neither operands nor the instruction are written.
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid CMYK color ");
				}

			}


		}


		

		
		//RGB
		public static int[] getPartsFromHashString(string hash)
		{
			// Returns 255, 0, 0 when the string lacks "#" or six hex digits. Channels parsed
			// before a failure stay set, so "#10zz00" keeps 16 for red and 0 for the others. An
			// empty string throws at hash[0].
			int[] parts = new int[]{255,0,0};
			if(hash[0] == '#' && hash.Length >= 7)
			{
				try
				{
					parts[0] = Convert.ToInt32(hash.Substring(1,2),16);
					parts[1] = Convert.ToInt32(hash.Substring(3,2),16);
					parts[2] = Convert.ToInt32(hash.Substring(5,2),16);
				}
				catch(Exception e)
				{
					Logger.getLogger().warning("Cannot convert " + hash + " to a color, using red",e);
				}
			}
			return parts;
		}

		/// <summary>
		/// Widens three-digit shorthand by doubling each digit, so "#1a3" becomes "#11aa33"; other
		/// values pass through unchanged. An empty string throws at value[0].
		/// </summary>
		private static string expandHashColor(String value)
		{
			if (value != null&& value[0] == '#' && value.Length == 4)
			{
				value = "#" + value[1] + value[1] + value[2] + value[2] + value[3] + value[3];
			}

			return value;
		}

		/// <summary>
		/// Tries three forms in order: hex, then rgb() or rgb-icc() notation, then named colours. A
		/// null colour or a null value writes nothing.
		/// </summary>
		private static void insertColorInstructionRGB(RenderingContext rc, FOColour color, byte[] instruction)
		{
            if (color == null)
            {
                return;
            }
            string value = color.getValue();
			short modifier = color.getModifier();
			if (value == null)
			{
				return;
			}

			// fall back on using precalculated value if there is a match with the hash key...
			value = expandHashColor(value);
			// Only the first six characters after "#" are read; any further characters are
			// ignored.
			if(value [0]=='#'&& value.Length >= 7)
			{
				float r = 0;
				float g = 0;
				float b = 0;
				
				try
				{
					// For example, "#1a2b3c" gives 26, 43 and 60, which are written unshaded as
					// about 0.102, 0.169 and 0.235.
					r = Convert.ToInt32(value.Substring(1,2),16);
					g = Convert.ToInt32(value.Substring(3,2),16);
					b = Convert.ToInt32(value.Substring(5,2),16);
				}
				catch(Exception e)
				{
					Logger.getLogger().warning("Cannot convert " + value + " to a color, using red",e);
					r=256.0f;
				}

				// The modifier comes from FOColour's twins: it is positive for lighter() and
				// negative for darker().
				if(modifier > 0)
				{
					r = Math.Max(256.0f,r * LIGHTER_DARKER);
					g = Math.Max(256.0f,g * LIGHTER_DARKER);
					b = Math.Max(256.0f,b * LIGHTER_DARKER);
				}
				else if(modifier < 0)
				{
					r = Math.Min(0.0f,r * LIGHTER_DARKER);
					g = Math.Min(0.0f,g * LIGHTER_DARKER);
					b = Math.Min(0.0f,b  * LIGHTER_DARKER);
				}

				rc.space();
			    // The number of decimals per operand comes from rc.Settings.DecimalsOnRGBColor
			    // here, unlike the named-colour shading path below.
			    PDFReal.getBytes(rc, r/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
				rc.space();
				PDFReal.getBytes(rc, g/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
				rc.space();
				PDFReal.getBytes(rc, b/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
				rc.space();
				
				rc.write(instruction);
			}
			else if(value.StartsWith("rgb(") || value.StartsWith("rgb-icc("))
			{
				int length = value.Length;
				string prefix = "rgb(";
				if(value.StartsWith("rgb-icc("))
				{
					prefix = "rgb-icc(";
				}
				int beginIndex = prefix.Length;
				// Only the prefix is stripped; the closing parenthesis is removed by the ')'
				// delimiter when splitting.
				string valueSub = value.Substring(beginIndex,(length - prefix.Length));
				
				char[] delimiters = new char[]{',',')'};
				if(valueSub != null)
				{
					valueSub = valueSub.ToLower();
				}

				// White space is actually allowed in color definitions
				// eg rgb( 255, 200, 1) 
				// eg rbg("255","200","1") -- also works because the quotes are included in the white space

				string[] parts = StringHelper.Split(valueSub,delimiters);

				// With fewer than three parts, the method logs and writes nothing.
				if(parts.Length < 3)
				{
					Logger.getLogger().warning("failed to parse color '" + color.getValue());
					return;
				}

				try
				{
					for(int i=0;i<parts.Length;i++)
					{
						if(parts[i] != null)
						{
							parts[i] = parts[i].Trim();
						}
					}                     
                    float r = 0;
					float g = 0;
					float b = 0;
                    try
                    {
                        // Channels are parsed as integers, so a decimal such as "12.5" or a
                        // percentage such as "50%" fails and takes the fallback below.
                        r = Convert.ToInt32(parts[0], ByteHelper.NZFormat);
                        g = Convert.ToInt32(parts[1], ByteHelper.NZFormat);
                        b = Convert.ToInt32(parts[2], ByteHelper.NZFormat);
                    }
					catch(Exception e)
					{
						Logger.getLogger().warning("Cannot convert " + value + " to a color, using red");
						r=256.0f;
					}

					if(modifier > 0)
					{
						r = Math.Max(256.0f,r * LIGHTER_DARKER);
						g = Math.Max(256.0f,g * LIGHTER_DARKER);
						b = Math.Max(256.0f,b * LIGHTER_DARKER);
					}
					else if(modifier < 0)
					{
						r = Math.Min(0.0f,r * LIGHTER_DARKER);
						g = Math.Min(0.0f,g * LIGHTER_DARKER);
						b = Math.Min(0.0f,b * LIGHTER_DARKER);
					}

					rc.space();
					PDFReal.getBytes(rc, r/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
					rc.space();
					PDFReal.getBytes(rc, g/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
					rc.space();
					PDFReal.getBytes(rc, b/RGB_RANGE,rc.Settings.DecimalsOnRGBColor);
					rc.space();
					rc.write(instruction);
				}
				catch(Exception e)
				{
				}
			}
			else
			{
				// look for a match with one of the colors eg 'red','blue', 'gray', ...
				PreCalculatedColor data = (PreCalculatedColor) cachedRGBColors.getObject(color.getValue());
				// An unshaded named colour writes its cached string directly; a shaded one
				// recomputes from the stored channels.
				if(data != null)
				{
					// i eg based on the modifier i might have to adapt to a new value
					if(modifier == 0)
					{
						rc.write(data.value).write(" ").write(instruction);
					}
					else
					{
						float r = data.red;
						float g = data.green;
						float b = data.blue;

						// Lighter divides by LIGHTER_DARKER and caps at 256; darker multiplies and
						// floors at 0. For example, gray's 128 becomes 44.8 when darker, about
						// 0.176 once divided by RGB_RANGE.
						if(modifier > 0)
						{
							r = Math.Min(256,r/LIGHTER_DARKER);
							g = Math.Min(256,g/LIGHTER_DARKER);
							b = Math.Min(256,b/LIGHTER_DARKER);
						}
						else if(modifier < 0)
						{
							r = Math.Max(0,r * LIGHTER_DARKER);
							g = Math.Max(0,g * LIGHTER_DARKER);
							b = Math.Max(0,b * LIGHTER_DARKER);
						}
						
						rc.space();
						// These operands use PDFReal's default precision, not DecimalsOnRGBColor.
						PDFReal.getBytes(rc, r/RGB_RANGE);
						rc.space();
						PDFReal.getBytes(rc, g/RGB_RANGE);
						rc.space();
						PDFReal.getBytes(rc, b/RGB_RANGE);
						rc.space();
						rc.write(instruction);
					}
				}
				else
				{
					// For an unknown name, the method only logs; no instruction is written.
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid RGB color ");
				}
			}
		}


		// CMYK
		private static float[] getColorVectorCMYK(FOColour color)
		{
			GenericList list = new GenericList();
			string value = color.getValue();
			short modifier = color.getModifier();

			// Only rgb-icc values are handled here; anything else logs and returns four zeros.
			if(value.StartsWith("rgb-icc("))
			{
				float[] ret_value = null;

				// The result always has PARTSREQUIREDFORCMYK slots, and any slot no number filled
				// is null.
				string[] parts = getNumbersUsingRegex(value,PARTSREQUIREDFORCMYK);
				if(parts != null && parts.Length >= (PARTSREQUIREDFORRGB))
				{
					if("rgb-icc".Equals(parts[0]))
					{
						int i=0;
						for(i=0;i<parts.Length;i++)
						{
							parts[i] = parts[i].Trim();
						}
						string mode = parts[4];
						if("rgb".Equals(mode))
						{
							float r = 0;
							float g = 0;
							float b = 0;
							try
							{
								r = Convert.ToSingle(parts[1],ByteHelper.NZFormat);
								g = Convert.ToSingle(parts[2],ByteHelper.NZFormat);
								b = Convert.ToSingle(parts[3],ByteHelper.NZFormat);
							}
							catch(Exception e)
							{
								Logger.getLogger().warning("Cannot convert " + value + " to a color CMYK, using red",e);
								r=256.0f;
							}

							ret_value = new float[3];
							ret_value[0] = r/RGB_RANGE;
							ret_value[1] = g/RGB_RANGE;
							ret_value[2] = b/RGB_RANGE;
						}
						else if("cmyk".Equals(mode) && parts.Length >= PARTSREQUIREDFORCMYK)
						{
							float c = 0;
							float m = 0;
							float y = 0;
							float k = 0;
							try
							{
								c = Convert.ToSingle(parts[5],ByteHelper.NZFormat);
								m = Convert.ToSingle(parts[6],ByteHelper.NZFormat);
								y = Convert.ToSingle(parts[7],ByteHelper.NZFormat);
								k = Convert.ToSingle(parts[8],ByteHelper.NZFormat);
							}
							catch(Exception e)
							{
								Logger.getLogger().warning("Cannot convert " + value + " to a color CMYK, using red",e);
								m=256;
							}

							ret_value = new float[4];
							ret_value[0] = c;
							ret_value[1] = m;
							ret_value[2] = y;
							ret_value[3] = k;
						}
					}
				}
				// Returns null when neither mode branch set ret_value.
				return ret_value;
			}
			else
			{
				Logger.getLogger().warning("the color '" + value + "' is not a valid CMYK color ");
			}

			return new float[4];
		}

		/// <summary>
		/// Collects up to max_parts numeric matches in order: an optional minus sign, digits with
		/// an optional fraction, or a bare fraction such as ".5". Unused slots stay null, so
		/// "rgb(10, 20.5, -3)" with a limit of 3 gives "10", "20.5" and "-3".
		/// </summary>
		private static string[] getNumbersUsingRegex(string color_value, int max_parts)
		{
			string[] parts = new string[max_parts];

			RegexWrapper rw = new RegexWrapper("-?\\d+(\\.\\d*)?|\\.\\d+");

			RegexMatchIterator rmi = rw.getMatchIterator(color_value);
			int count = 0;
			while(rmi.more() &&  count < parts.Length)
			{
				parts[count++] = rmi.getValue("0");
				rmi.next();
			}
			return parts;
		}

		/// <summary>
		/// Works the same way, but each match must end in "%", so plain numbers are skipped:
		/// "rgb(10%, 20, 30%)" gives "10%", "30%" and a null.
		/// </summary>
		private static string[] getNumbersUsingRegexWithPercentages(string color_value, int max_parts)
		{
			string[] parts = new string[max_parts];
			RegexWrapper rw = new RegexWrapper("-?\\d+(\\.\\d*)?%|\\.\\d+%");

			RegexMatchIterator rmi = rw.getMatchIterator(color_value);
			int count = 0;
			while(rmi.more() &&  count < parts.Length)
			{
				parts[count++] = rmi.getValue("0");
				rmi.next();
			}
			return parts;
		}

		//RGB

		private static float[] getColorVectorRGB(FOColour color)
		{
			// The result starts as zeros, and that is what a null colour, a null value or an
			// unknown name returns.
			float[] ret_value = new float[3];
            if (color == null)
            {
                return ret_value;
            }
			string value = color.getValue();
			short modifier = color.getModifier();
			if (value == null)
			{
				return ret_value;
			}

			value = expandHashColor(value);
			value = value.Trim();
			// fall back on using precalculated value if there is a match with the hash key...
			if(value [0]=='#'&& value.Length >= 7)
			{
				float r = 0;
				float g = 0;
				float b = 0;
				
				try
				{
					r = Convert.ToInt32(value.Substring(1,2),16);
					g = Convert.ToInt32(value.Substring(3,2),16);
					b = Convert.ToInt32(value.Substring(5,2),16);
				}
				catch(Exception e)
				{
					Logger.getLogger().warning("Cannot convert " + value + " to a color, using red",e);
					r=256.0f;
				}

				if(modifier > 0)
				{
					r = Math.Max(256.0f,r * LIGHTER_DARKER);
					g = Math.Max(256.0f,g * LIGHTER_DARKER);
					b = Math.Max(256.0f,b *  LIGHTER_DARKER);
				}
				else if(modifier < 0)
				{
					r = Math.Min(0.0f,r  * LIGHTER_DARKER);
					g = Math.Min(0.0f,g  * LIGHTER_DARKER);
					b = Math.Min(0.0f,b  * LIGHTER_DARKER);
				}
				
				ret_value [0] = r/RGB_RANGE;
				ret_value [1]= g/RGB_RANGE;
				ret_value[2] = b/RGB_RANGE;
			}
			else if(value.StartsWith("rgb(") || value.StartsWith("rgb-icc("))
			{
				// white space is allowed such as rgb(233 , 1, 10)
				string[] parts = getNumbersUsingRegexWithPercentages(value,3);
				int count= 0;
				if(parts != null)
				{
					for(int i=0;i<parts.Length;i++)
					{
						if(parts[i] != null)
						{
							count ++;
						}
					}
				}
				if(parts == null || parts.Length != 3 || count != 3)
				{
					 parts = getNumbersUsingRegex(value,3);
				}

				try
				{
					float r = 0;
					float g = 0;
					float b = 0;

					for(int i=0;parts != null && i<parts.Length;i++)
					{
						// A percentage is scaled against 256 and truncated, so "50%" becomes 128,
						// which is about 0.502 after division by RGB_RANGE.
						if(parts[i].EndsWith("%"))
						{
							parts[i] = parts[i].Substring(0,(parts[i].Length-1));
							try
							{
								float percentage = Convert.ToSingle(parts[i],ByteHelper.NZFormat);
								percentage = percentage * 256.0f / 100.0f;
								parts[i] = Convert.ToString((int)percentage);
							}
							catch(Exception e)
							{}
						}
					}                       
                    try
					{ 
						// Decimal channels such as "20.5" fail integer parsing and take the
						// fallback.
						r = Convert.ToInt32(parts[0],ByteHelper.NZFormat);
						g = Convert.ToInt32(parts[1],ByteHelper.NZFormat);
						b = Convert.ToInt32(parts[2],ByteHelper.NZFormat);
					}
					catch(Exception e)
					{
						Logger.getLogger().warning("Cannot convert " + value + " to a color, using red");
						r=256.0f;
					}

					if(modifier > 0)
					{
						r = Math.Max(256.0f,r  * LIGHTER_DARKER);
						g = Math.Max(256.0f,g  * LIGHTER_DARKER);
						b = Math.Max(256.0f,b  * LIGHTER_DARKER);
					}
					else if(modifier < 0)
					{
						r = Math.Min(0.0f,r  * LIGHTER_DARKER);
						g = Math.Min(0.0f,g  * LIGHTER_DARKER);
						b = Math.Min(0.0f,b  * LIGHTER_DARKER);
					}
					
					ret_value[0] = r/RGB_RANGE;
					ret_value[1] = g/RGB_RANGE;
					ret_value[2] = b/RGB_RANGE;
				}
				catch(Exception e)
				{
				}
			}
			else
			{
				// look for a match with one of the colors eg 'red','blue', 'gray', ...
				PreCalculatedColor data= (PreCalculatedColor) cachedRGBColors.getObject(color.getValue());
				// Unlike the instruction path, both shaded and unshaded named colours are computed
				// from the stored channels; unshaded, each channel is divided by 255, so 255 gives
				// 1.
				if(data != null)
				{

					// i eg based on the modifier i might have to adapt to a new value
					
					float r = data.red;
					float g = data.green;
					float b = data.blue;

						if(modifier > 0)
						{
							r = Math.Min(256,r/LIGHTER_DARKER);
							g = Math.Min(256,g/LIGHTER_DARKER);
							b = Math.Min(256,b/LIGHTER_DARKER);
						}
						else if(modifier < 0)
						{
							r = Math.Max(0,r * LIGHTER_DARKER);
							g = Math.Max(0,g * LIGHTER_DARKER);
							b = Math.Max(0,b * LIGHTER_DARKER);
						}
						
					ret_value[0] = r/RGB_RANGE;
					ret_value[1] = g/RGB_RANGE;
					ret_value[2] = b/RGB_RANGE;
					
				}
				else
				{
					Logger.getLogger().warning("the color '" + color.getValue() + "' is not a valid RGB color ");
				}
			}

			return ret_value;
		} 
		
	}
}
