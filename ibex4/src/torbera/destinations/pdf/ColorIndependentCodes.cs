/*
 * Byte forms of PDF content-stream operators that the PDF writer puts between its numeric
 * operands. They cover text objects (BT/ET), text state (Tf, Td, TL, Tc, Tw, Tz, Ts, Tr), glyph
 * output (Tj, TJ), path building and painting, clipping, the graphics-state stack (q/Q),
 * transforms (cm, Tm), XObjects (Do) and gray, RGB and CMYK colour. Subclasses implement the four
 * abstract getters to pick the colour operators for a document's colour model.
 */
using xslfo.utils.helpers;

namespace torbera.destinations.pdf {
	internal abstract class ColorIndependentCodes {
		public static readonly byte[] BEGIN_TEXT = ByteHelper.getBytes("BT");
		/// <summary>
		/// Carries a leading space and a trailing newline, so it can follow the last operand
		/// directly and close the text object on its own line.
		/// </summary>
		public static readonly byte[] END_TEXT = ByteHelper.getBytes(" ET\n");
		/// <summary>
		/// An empty array, for places that need a byte array but should write nothing.
		/// </summary>
		public static readonly byte[] NULL_BYTES = new byte[] { };
		public static readonly byte[] SPACE_BYTES = ByteHelper.getBytes(" ");
		/// <summary>
		/// Starts a PDF comment, which runs to the end of the line.
		/// </summary>
		public static readonly byte[] PERCENT_BYTES = ByteHelper.getBytes("%");
		public static readonly byte[] CLIP_BYTES = ByteHelper.getBytes("W");
		/// <summary>
		/// Sets the clip path and then ends the path without painting it.
		/// </summary>
		public static readonly byte[] CLIP_AND_END_BYTES = ByteHelper.getBytes("W n");
		public static readonly byte[] END_PATH = ByteHelper.getBytes("n");
		public static readonly byte[] CLOSE_PATH_BYTES = ByteHelper.getBytes("h");
		/// <summary>
		/// The first four text-matrix entries, with no scaling or rotation; the caller appends the
		/// x and y translation and the Tm operator.
		/// </summary>
		public static readonly byte[] TM_PREFIX_BYTES = ByteHelper.getBytes("1 0 0 1");
		/// <summary>
		/// Same as TM_PREFIX_BYTES but with the fourth entry at -1, which flips the y axis of text.
		/// </summary>
		public static readonly byte[] TM_PREFIX_BYTES_INVERTED = ByteHelper.getBytes("1 0 0 -1");
		public static readonly byte[] TL_BYTES = ByteHelper.getBytes("TL");
		public static readonly byte[] TD_BYTES = ByteHelper.getBytes("Td");
		/// <summary>
		/// Output of a kerned glyph array, ending the line after the operator.
		/// </summary>
		public static readonly byte[] OUTPUT_KERNED_BYTES_CR = ByteHelper.getBytes("TJ\n");
		public static readonly byte[] OUTPUT_NON_KERNED_BYTES = ByteHelper.getBytes("Tj");
		/// <summary>
		/// Text rendering mode 1, which strokes glyph outlines instead of filling them.
		/// </summary>
		public static readonly byte[] RENDERMODE_STROKE_BYTES = ByteHelper.getBytes("1 Tr");
		public static readonly byte[] SET_STROKE_WIDTH_BYTES = ByteHelper.getBytes("w");
		public static readonly byte[] SET_HORIZONTAL_SCALING_BYTES = ByteHelper.getBytes("Tz");
		public static readonly byte[] SET_CHAR_SPACING_BYTES = ByteHelper.getBytes("Tc");
		public static readonly byte[] SET_WORD_SPACING_BYTES = ByteHelper.getBytes("Tw");
		public static readonly byte[] SET_RISE_BYTES = ByteHelper.getBytes("Ts");
		public static readonly byte[] GRAPHICS_MOVE_BYTES = ByteHelper.getBytes("m");
		public static readonly byte[] GRAPHICS_DO_LINE_BYTES = ByteHelper.getBytes("l");
		public static readonly byte[] GRAPHICS_DO_CURVE_BYTES = ByteHelper.getBytes("c");
		public static readonly byte[] DRAW_STROKE_BYTES = ByteHelper.getBytes("S");
		public static readonly byte[] STROKE_PATH_BYTES = ByteHelper.getBytes("s");
		public static readonly byte[] RECTANGLE_BYTES = ByteHelper.getBytes("re");
		public static readonly byte[] FILL_BYTES = ByteHelper.getBytes("f");
		public static readonly byte[] FILL_BYTES_USING_EVEN_ODD_RULE = ByteHelper.getBytes("f*");
		public static readonly byte[] PUSH_GRAPHICS_STACK_BYTES = ByteHelper.getBytes("q");
		/// <summary>
		/// Restores the saved graphics state and ends the line.
		/// </summary>
		public static readonly byte[] POP_GRAPHICS_STACK_BYTES_CR = ByteHelper.getBytes("Q\n");
		public static readonly byte[] EXECUTE_EXTERNAL_OBJECT_BYTES = ByteHelper.getBytes("Do");
		public static readonly byte[] CM_TRANSLATE = ByteHelper.getBytes("cm");
		public static readonly byte[] TM_TRANSLATE = ByteHelper.getBytes("Tm");
		public static readonly byte[] SET_FONT_BYTES_CR = ByteHelper.getBytes("Tf");
		public static readonly byte[] SET_FILL_GRAY_BYTES_RGB = ByteHelper.getBytes("g");
		public static readonly byte[] SET_STROKE_GRAY_BYTES_RGB = ByteHelper.getBytes("G");
		public static readonly byte[] SET_STROKING_RGB_CR = ByteHelper.getBytes("RG");
		public static readonly byte[] SET_NON_STROKING_RGB = ByteHelper.getBytes("rg");
		public static readonly byte[] SET_NON_STROKING_CMYK = ByteHelper.getBytes("k");
		public static readonly byte[] SET_STROKING_CMYK = ByteHelper.getBytes("K");
		
	
		/// <summary>
		/// Each getter returns the operator for one colour role, so that callers do not depend on
		/// the colour model.
		/// </summary>
		public abstract byte[] getSetNonStrokingGrayBytes();

		public abstract byte[] getSetStrokingGrayBytes();

		public abstract byte[] getSetNonStrokingColorBytes();

		public abstract byte[] getSetStrokingColorBytes();
		
	}
}
