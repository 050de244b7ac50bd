/*
 * Holds the XSL-FO region and separator names as shared static strings. The private constructor
 * stops instances from being made, so callers only read the fields.
 */
using System;

namespace ibex4.constants
{
	/// <summary>
	/// Enumeration class to hold and handle region name constants.
	/// </summary>
	internal class RegionNames
	{
		private RegionNames(){}

		/// <summary>
		/// These are static readonly rather than const, so they cannot be used as switch case
		/// labels; compare against them with string equality instead.
		/// </summary>
		public static readonly String XSL_REGION_BODY			= "xsl-region-body";
		public static readonly String XSL_REGION_BEFORE		= "xsl-region-before";
		public static readonly String XSL_REGION_AFTER			= "xsl-region-after";
		public static readonly String XSL_REGION_START			= "xsl-region-start";
		public static readonly String XSL_REGION_END			= "xsl-region-end";
		public static readonly String XSL_BEFORE_FLOAT_SEPARATOR	= "xsl-before-float-separator";
		public static readonly String XSL_FOOTNOTE_SEPARATOR		= "xsl-footnote-separator";
	}
}
