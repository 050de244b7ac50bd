/*
 * Holds the character pairs that open and close a string in PDF output: angle brackets, which PDF
 * uses for hexadecimal strings, in the Unicode case, and parentheses, PDF's literal string
 * delimiters, otherwise.
 */
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.utils;

namespace torbera.destinations.pdf
{
	internal class Delimiters
	{
		public Delimiters()
		{
		}
		public const string START_DELIMITER_UNICODE = "<";
		public const string START_DELIMITER_NON_UNICODE = "(";
		public const string END_DELIMITER_UNICODE = ">";
		public const string END_DELIMITER_NON_UNICODE = ")";
	}
}
