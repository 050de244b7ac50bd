/*
 * Holds the PDF content-stream operators as pre-encoded byte arrays, so writers can emit them
 * without converting strings on each call. Every array is static and shared by all users, so
 * changing one would change every later write. Subclasses supply the four gray and color operators
 * through the abstract getters, which lets one writer path pick its color-setting bytes at run
 * time.
 */
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
	abstract class ColorIndependentCodes {
    /// <summary>
    /// BT and ET open and close a text object; the end marker carries a leading space and a
    /// trailing newline so it can follow an operand directly.
    /// </summary>
    public static readonly byte[]
		    BEGIN_TEXT = ByteHelper.getBytes("BT"),
		    END_TEXT = ByteHelper.getBytes(" ET\n");
    /// <summary>
    /// Empty array for places that need a byte sequence but should write nothing.
    /// </summary>
    public static readonly byte[] NULL_BYTES = new byte[0];
    public static readonly byte[] SPACE_BYTES = ByteHelper.getBytes(" "),
		    PERCENT_BYTES = ByteHelper.getBytes("%");
    /// <summary>
    /// W marks the current path as a clipping path; the "n" forms also end the path without
    /// painting, and W* uses the even-odd rule.
    /// </summary>
    public static readonly byte[]
		    CLIP_BYTES = ByteHelper.getBytes("W"),
		    CLIP_AND_END_BYTES = ByteHelper.getBytes("W n"),
		    CLIP_STAR_AND_END_BYTES = ByteHelper.getBytes("W* n");
    public static readonly byte[] END_PATH = ByteHelper.getBytes("n");
    public static readonly byte[] CLOSE_PATH_BYTES = ByteHelper.getBytes("h");
    /// <summary>
    /// Leading matrix values for a Tm or cm operator with unit scale; the inverted form negates the
    /// vertical scale to flip the y axis.
    /// </summary>
    public static readonly byte[]
		    TM_PREFIX_BYTES = ByteHelper.getBytes("1 0 0 1"),
		    TM_PREFIX_BYTES_INVERTED = ByteHelper.getBytes("1 0 0 -1");
    public static readonly byte[]
		    TL_BYTES = ByteHelper.getBytes("TL"),
		    TD_BYTES = ByteHelper.getBytes("Td"),
		    OUTPUT_KERNED_BYTES_CR = ByteHelper.getBytes("TJ\n"),
		    OUTPUT_NON_KERNED_BYTES = ByteHelper.getBytes("Tj"),
		    RENDERMODE_STROKE_BYTES = ByteHelper.getBytes("1 Tr"),
		    SET_STROKE_WIDTH_BYTES = ByteHelper.getBytes("w"),
		    SET_HORIZONTAL_SCALING_BYTES = ByteHelper.getBytes("Tz"),
		    SET_CHAR_SPACING_BYTES = ByteHelper.getBytes("Tc"),
		    SET_WORD_SPACING_BYTES = ByteHelper.getBytes("Tw"),
		    SET_RISE_BYTES = ByteHelper.getBytes("Ts"),
		    GRAPHICS_MOVE_BYTES = ByteHelper.getBytes("m"),
		    GRAPHICS_DO_LINE_BYTES = ByteHelper.getBytes("l"),
		    GRAPHICS_DO_CURVE_BYTES = ByteHelper.getBytes("c"),
		    DRAW_STROKE_BYTES = ByteHelper.getBytes("S"),
		    STROKE_PATH_BYTES = ByteHelper.getBytes("s"),
		    RECTANGLE_BYTES = ByteHelper.getBytes("re"),
		    FILL_BYTES = ByteHelper.getBytes("f"),
		    FILL_BYTES_USING_EVEN_ODD_RULE = ByteHelper.getBytes("f*"),
		    PUSH_GRAPHICS_STACK_BYTES = ByteHelper.getBytes("q"),
		    POP_GRAPHICS_STACK_BYTES_CR = ByteHelper.getBytes("Q\n"),
		    EXECUTE_EXTERNAL_OBJECT_BYTES = ByteHelper.getBytes("Do"),
		    CM_TRANSLATE = ByteHelper.getBytes("cm"),
		    TM_TRANSLATE = ByteHelper.getBytes("Tm"),
		    SET_FONT_BYTES = ByteHelper.getBytes("Tf"),
		    SET_FILL_GRAY_BYTES_RGB = ByteHelper.getBytes("g"),
		    SET_STROKE_GRAY_BYTES_RGB = ByteHelper.getBytes("G"),
        SET_STROKING_RGB_CR = ByteHelper.getBytes("RG"),
        SET_NON_STROKING_RGB = ByteHelper.getBytes("rg"),
        SET_NON_STROKING_CMYK = ByteHelper.getBytes("k"),
        SET_STROKING_CMYK = ByteHelper.getBytes("K");
    /// <summary>
    /// Each subclass returns the operator bytes for its color model; these four are the only color
    /// operators chosen per subclass.
    /// </summary>
    public abstract byte[] getSetNonStrokingGrayBytes();
    public abstract byte[] getSetStrokingGrayBytes();
    public abstract byte[] getSetNonStrokingColorBytes();
    public abstract byte[] getSetStrokingColorBytes();
	}
}
