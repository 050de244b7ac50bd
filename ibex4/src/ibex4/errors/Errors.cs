/*
 * Message templates for reported problems. Each text starts with the same three-digit code as its
 * constant name, so a logged line leads back to one constant. A value belongs wherever %s appears;
 * these are %s markers rather than .NET {0} markers, so String.Format on its own leaves them
 * unchanged. Templates without %s, such as 209, 290 and the 300-series null checks, take no value.
 */
using System;

namespace ibex4.errors
{
	/// <summary>
	/// Summary description for Errors.
	/// </summary>
	internal class Errors
	{
		/// <summary>
		/// The quoted %s is the file name given in the image tag.
		/// </summary>
		public const string ERR_201_IMAGE_FILE_MISSING  = "201 image file '%s' specified in image tag does not exist";
		public const string ERR_202_XREF_TARGET_MISSING  = "202 <xreference> element has uid attribute of '%s' which does not exist";
		public const string ERR_203_IMAGE_NAME_ERROR  = "203 <show-image> tag references image '%s' but no such image declared";
		public const string ERR_204_SAX_PARSE_EXCEPTION  = "204 Error parsing XML [%s] at line %s";
		public const string ERR_205_NOT_A_NUMBER  = "205 The string %s could not be converted to a number, defaulting to 0";
		public const string ERR_207_BAD_VERTICAL_ALIGNMENT  = "207 The string %s is not a valid vertical alignment";
		public const string ERR_209_FFO_HAS_NO_NAME  = "209 Forward reference obj has no name";
		public const string ERR_210_BAD_FONT_NAME  = "210 Empty or null font-name using %s";
		public const string ERR_211_FONT_NOT_DEFINED  = "211 Font %s cannot be found, using %s";
		public const string ERR_212_LOAD_FAILED  = "212 Failed to load truetype font %s from file %s using %s";
		public const string ERR_251_BAD_IMAGE_DATA  = "251 No loader can be found for image file %s";
		/// <summary>
		/// Takes two values: first the widths attribute text, then the number of cells in each row.
		/// </summary>
		public const string ERR_220_BAD_WIDTHS  = "220 Number of columns in widths attribute [%s] is not the same as then number of cells in each row in table i.e. %s";
		public const string ERR_221_TOO_MUCH_WIDTH  = "221 Absolute widths specified in %s exceed the available space";
		public const string ERR_230_BAD_COLOR  = "230 Cannot convert %s to a color, using red";
		public const string ERR_250_BAD_IMAGE_TAG  = "250 Image tag has missing file-name attribute ";
		public const string ERR_260_JPEG_BAD_SIG  = "260 File is not an acceptable JPEG format file - it has no signature";
		public const string ERR_261_JPEG_BAD_OFFSET  = "261 Error parsing jpeg file at offset = %s";
		public const string ERR_262_JPEG_LOAD_FAILED  = "262 Failed to load JPEG from file %s";
		public const string ERR_270_PNG_BAD_ALPHA  = "270 PNG files which have the Alpha channel used not display properly";
		public const string ERR_280_OBJECT_DECLARED_NOT_DEFINED  = "280 Object %s is declared but not defined";
		public const string ERR_290_BAD_FILE_NAME  = "290 File name is null or zero-length";
		public const string ERR_300_NULL_ATTRIBUTE_NAME  = "300 Attribute name is null";
		public const string ERR_301_NULL_PAGE_HEADER  = "301 Page header is null";
		public const string ERR_302_NULL_PAGE_FOOTER  = "302 Page footer is null";
		public const string ERR_303_NULL_IMAGE  = "303 Image is null";
		public const string ERR_304_NULL_SEQUENCE  = "304 Sequence is null";
		/// <summary>
		/// The bracketed value is the first word that could not fit in the column.
		/// </summary>
		public const string ERR_330_COL_TO_SMALL  = "330 Column width is too small for any text, first word is [%s]";
		public const string ERR_350_UNKNOWN_ATTRIBUTE  = "350 Found unknown attribute [%s]";
		public const string ERR_351_MERGE_BUT_NO_DATA  = "351 <merge> tag found but no data xml";
		public const string ERR_380_TTF_NO_GLPYH_INDEX  = "380 No glyph index found for character code %s";
		public const string ERR_381_TTF_OUT_OF_RANGE  = "381 Out of range getting metrics for character code %s";

		/// <summary>
		/// 500 and 508 differ only in their code; both put the caught exception text in brackets.
		/// </summary>
		public const string ERR_500_CAUGHT_EXCEPTION  = "500 Caught Exception [%s]";
		public const string ERR_501_FILE_NOT_FOUND  = "501 File %s not found";
		public const string ERR_508_IOE  = "508 Caught Exception [%s]";
		/// <summary>
		/// Names the only two validation types accepted and takes no value.
		/// </summary>
		public const string ERR_600_BAD_VALIDATION_TYPE  = "600 document validation type must be ValidationType.DTD or ValidationType.None";
		public const string ERR_700_NO_TRANSLATION  = "700 No translation found for attribute value [%s]";



		/// <summary>
		/// The class holds only constants, so an instance carries nothing; its members are reached
		/// through the type name.
		/// </summary>
		public Errors()
		{

		}
	}
}
