/*
 * Holds one character of laid-out text with its font, size, stretch, colour, bidi type and four
 * width adjustments, plus a link to the word it came from. Its width is the glyph width plus all
 * adjustments, and compatibleWith decides whether two letters share the same rendering attributes.
 */
using xslfo.color;
using System;
using xslfo.renderer;
using torbera.interfaces;
using xslfo.constants;
using torbera.constants;

namespace xslfo.formattingobjects
{
	/// <summary>A Letter is a single character together with its font, size, colour
	/// and the width adjustments applied to it during layout.
	///                        </summary>
	internal class Letter
	{
		public char code;
		public int glyphwidth;
		public int kerning;
		public int letterspacing;
		public int compression;
		public int alignment;
		public BidiType biditype;
		public ILogicalFont font;
		public float fontsize;
		public float stretch = 1;
		public FOColour color;
		public FOWord originalWord; //pointer to word from which this letter came

	public Letter()
	{
	}

	/// <summary>
	/// Copies every field; font, colour and originalWord are references, so the copy points at the
	/// same objects.
	/// </summary>
	public Letter(Letter that)
	{
		this.code = that.code;
		this.glyphwidth = that.glyphwidth;
		this.kerning = that.kerning;
		this.letterspacing = that.letterspacing;
		this.compression = that.compression;
		this.alignment = that.alignment;
		this.biditype = that.biditype;
		this.font = that.font;
		this.fontsize = that.fontsize;
		this.color = that.color;
		this.stretch = that.stretch;
		this.originalWord = that.originalWord;
	}

	/// <summary>
	/// Compares only size, stretch, font identity and colour; the character and the adjustments are
	/// ignored. Fonts must be the same object, not merely equal.
	/// </summary>
	public bool compatibleWith(Letter other)
	{
		if (other == null)
			return false;

		if (other.fontsize != this.fontsize)
			return false;

		if (other.stretch != this.stretch)
			return false;

		if ((object)other.font != (object)this.font)
			return false;

		if ((this.color == null && other.color != null) || 
			(other.color == null && this.color != null))
			return false;

		// The check above has already returned when exactly one colour is null, so here both are
		// set and Equals is called on a non-null colour.
		if (this.color != null || other.color != null)
		{
			if (!this.color.Equals(other.color))
				return false;
		}

		return true;
	}

	/// <summary> width taking all adjustments into account</summary>
	public int getWidth()
	{
		// For example, glyphwidth 500 with kerning -20 and letterspacing 10 gives 490.
		return glyphwidth + kerning + letterspacing + compression + alignment;
	}

	public int getTotalAdjustment()
	{
		return kerning + letterspacing + compression + alignment;
	}

	public void clearAdjustments()
	{
		kerning = 0;
		letterspacing = 0;
		compression = 0;
		alignment = 0;
	}

	public bool isWhiteSpace()
	{
		return code == ' ';
	}

	public bool isWhiteSpaceOrNBSP()
	{
		return code == ' ' || code == 160;
	}

	/// <summary>
	/// Only ASCII letters change: 'b' (98) becomes 98 + 65 - 97 = 66, which is 'B'; accented
	/// letters and any other effect leave the code as it is.
	/// </summary>
	public void transform(eTextTransform effect)
	{
		if (eTextTransform.uppercase == effect)
		{
			if (code >= 'a' && code <= 'z')
			{
				code = (char) ((int)code + 'A' - 'a');
			}
		}
		else if (eTextTransform.lowercase == effect)
		{
			if (code >= 'A' && code <= 'Z')
			{
				code = (char) ((int)code - 'A' + 'a');
			}
		}
	}
	}
}
