/*
 * Wraps a loaded Type1FileInMemory and answers width, kerning, code point support, translation,
 * file name and every line and script metric by forwarding to it, so those values come from the
 * file rather than from fields set elsewhere. Only the base font name and the Windows name are
 * held locally, through their setters. setSourceFont must therefore be called before any
 * forwarding method is used.
 */
using System;

namespace ibex4.fonts
{
	/// <summary>
	/// A Type 1 font loaded from a PFB and PFM file pair; metrics, kerning and the translation of
	/// code points to the font's encoding all come from the loaded file.
	/// </summary>
	internal class LogicalType1Font : LogicalType1FontBase
	{
		private Type1FileInMemory _source;
		private string _baseFont;
		private string _windowsName;

		/// <summary>
		/// Every forwarding method dereferences this source, so a call made before it is set throws
		/// NullReferenceException.
		/// </summary>
		public void setSourceFont(Type1FileInMemory source)
		{
			_source = source;
		}

		public Type1FileInMemory getSourceFont()
		{
			return _source;
		}

		public void setBaseFont(string s)
		{
			_baseFont = s;
		}

		public override string getBaseFont()
		{
			return _baseFont;
		}

		public int translate(int code_point)
		{
			return _source.translate(code_point);
		}

		/// <summary>
		/// The glyph index is not used; widths are looked up by character code and scaled by size
		/// in the source.
		/// </summary>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			return _source.getWidthOf(ch, size);
		}

		public override int getKerningX(int c1, int c2)
		{
			return _source.getKerningX(c1, c2);
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			return _source.getSupportsCodePoint(code_point);
		}

		public override string getSourceFileName()
		{
			return _source.getFileName();
		}

		public override int getAscender()
		{
			return _source.getAscender();
		}

		public override int getDescender()
		{
			return _source.getDescender();
		}

		public override int getUnderlineThickness()
		{
			return _source.getUnderlineThickness();
		}

		public override int getUnderlineOffset()
		{
			return _source.getUnderlineOffset();
		}

		public override int getOverlineOffset()
		{
			return _source.getOverlineOffset();
		}

		public override int getStrikeoutThickness()
		{
			return _source.getStrikeoutThickness();
		}

		public override int getStrikeoutOffset()
		{
			return _source.getStrikeoutOffset();
		}

		public override int getSuperscriptOffset()
		{
			return _source.getSuperscriptOffset();
		}

		public override int getSubscriptOffset()
		{
			return _source.getSubscriptOffset();
		}

		public override void setWindowsName(String name)
		{
			_windowsName = name;
		}

		public override String getWindowsName()
		{
			return _windowsName;
		}

		public override bool getWindowsIsBold()
		{
			return false;
		}

		/// <summary>
		/// Any nonzero italic angle, positive or negative, counts as italic; bold is never
		/// reported.
		/// </summary>
		public override bool getWindowsIsItalic()
		{
			return _source.getItalicAngle() != 0;
		}
	}
}
