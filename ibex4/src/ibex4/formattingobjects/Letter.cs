/*
 * Holds one character with its glyph index, width parts, bidi type, font handle and size. getWidth
 * adds the glyph width to the four adjustments, while getTotalAdjustment leaves out the glyph
 * width; TextObject divides that total by font size for kerning output.
 */
using System;
using ibex4.constants;
using BidiType= ibex4.constants.BidiType;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
    internal class Letter:Object
	{

        public int glyphIndex;
        public char code_point;
        public int glyphwidth;
        public int kerning;
        public int letterspacing;
        public int compression;
        public int alignment;
        public float stretch = 1.0f;//stretchability of Letter space
		
		public ibex4.constants.BidiType   bidi_type;
        public short                      font_handle;
        public float fontsize;
		public BlockOrInlineLevelNode original_word;

        public Letter()
        {
        }

		/// <summary>
		/// Copies every field except original_word, which stays null in the copy.
		/// </summary>
		public Letter (Letter other)
        {
			this.glyphIndex = other.glyphIndex;
			this.code_point = other.code_point;
			this.glyphwidth = other.glyphwidth;
			this.kerning = other.kerning;
			this.letterspacing = other.letterspacing;
			this.compression = other.compression;
			this.alignment = other.alignment;
			this.bidi_type = other.bidi_type;
			this.stretch = other.stretch;
			this.font_handle = other.font_handle;
			this.fontsize = other.fontsize;				
		}
		
		public bool getTreatAsHyphen(){
			if (code_point == Unicode.HYPHEN ||
			    code_point == Unicode.HYPHEN_MINUS){
				return true;
			}
			return false;
		}
        public int getWidth()
        {
			return glyphwidth + kerning + letterspacing + alignment + compression ;
		}
		
		/// <summary>
		/// Example: kerning -50 and letterspacing 100 give 50; with a glyph width of 600, getWidth
		/// gives 650.
		/// </summary>
		public int getTotalAdjustment()
        {
			return kerning + letterspacing + alignment + compression;
		}

        public bool getIsWhiteSpace()
        {
			return ((code_point == ' ') || (code_point == Unicode.ZERO_WIDTH_SPACE));
		}
      
		/// <summary>
		/// Uses the current culture's case mapping and keeps only the first char of the result; any
		/// other effect leaves the code point unchanged.
		/// </summary>
		public void transform(eTextTransform effect)
        {
            if (eTextTransform.uppercase == effect)
            {
				String s = StringHelper.make(code_point);			
				code_point = s.ToUpper()[0];
            }
            else if (eTextTransform.lowercase == effect)
            {
				String s = StringHelper.make(code_point);
				code_point = s.ToLower()[0];
			}
        }
	}
}
