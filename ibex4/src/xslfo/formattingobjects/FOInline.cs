/*
 * Holds an inline's raw character data in a StringBuilder that is created lazily and stays null
 * until text is set or appended. It offers space trimming, character counts and bidirectional-type
 * queries over that buffer. Clone copies the buffer, so a clone can be edited without touching the
 * original, while getStringBuilder hands out the live buffer itself.
 */
using System;
using System.Text;
using torbera.constants;
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.renderer;
using xslfo.text;
using xslfo.utils;

namespace xslfo.formattingobjects
{
    /// <summary>
    ///A placeholder for inline content with no specialised representation.
    /// </summary>
    class FOInline : xslfo.logical.ObjectWithContent, ICloneable
    {
        #region Constructors
        public FOInline(RenderingContext rc) : base (rc)
        {
            
        }
        public FOInline(RenderingContext rc,string s) : base (rc)
        {
            setText(s);
        }
        #endregion

        #region Public methods

        public override object Clone()
        {
            FOInline clone=(FOInline)base.Clone();
            if (_text != null) {
                // Copies the buffer's contents. Sharing the builder would let edits to the clone
                // change the original.
                clone._text=new StringBuilder(_text.ToString());
            }
            return clone;
        }
        /// <summary>
        /// A null argument leaves any existing text unchanged. It does not clear it.
        /// </summary>
        public void setText(string s)
        {
            if (s == null) {
                return;
            }
            _text = new StringBuilder(s);
        }
        /// <summary>
        /// Returns null, not an empty string, when no text was ever set or appended.
        /// </summary>
        public virtual string getText(RenderingContext rc) {
            if (_text == null) {
                return null;
            }
            return _text.ToString();
        }
		/// <summary>
		/// Returns the live buffer, or null. Changes made through it alter this inline's text
		/// directly.
		/// </summary>
		public StringBuilder getStringBuilder() {
			return _text;
		}
		public virtual bool hasAnyText() {
			return _text != null && _text.Length > 0;
        }
        /// <summary>
        /// Strips only U+0020 spaces, so tabs and newlines stay. For example, "  ab " becomes "ab
        /// ".
        /// </summary>
        public void removeLeadingSpaces()
        {
            if (_text != null) {
                while (_text.Length > 0 && _text[0]==' ') {
                    _text.Remove(0, 1);
                }
            }
        }

        public virtual void removeTrailingSpaces()
        {
            if (_text != null) {
                while (_text.Length > 0 && _text[_text.Length - 1] == ' ') {
                    _text.Remove(_text.Length - 1, 1);
                }
            }
        }
        public void setInsideBasicLink(bool value)
        {
            _insideABasicLink=value;
        }
        public bool isInsideABasicLink()
        {
            return _insideABasicLink;
        }
        /// <summary>
        /// Counts characters above U+0020, leaving out spaces, tabs, newlines and control codes. "a
        /// b\n" counts 2.
        /// </summary>
        public virtual int getEstimatedCharCount()
        {
            if (_text != null) {
                int count=0;
                for (int i=0;i<_text.Length;i++) {
                    if (_text[i]>' ') {
                        count++;
                    }
                }
                return count;
            } else {
                return 0;
            }
        }
        public override void dumpPosition()
        {
            if (_text != null && _text.Length>0) {
                for (int i=0;i<_text.Length;i++) {
                }
            }
        }
        /// <summary>
        /// Returns true at the first character whose bidi class is R, AL, RLE, RLO or AN. Null or
        /// empty text gives false.
        /// </summary>
        public bool needsBidi(RenderingContext rc)
        {
            if (_text == null || _text.Length == 0) {
                return false;
            }
            BidiTypeResolver resolver = rc.getBidiTypeResolver();
            for (int i = 0; i < _text.Length; i++) {
                char ch = _text[i];
                switch (resolver.getType(ch)) {
                    case BidiType.R:
                    case BidiType.AL:
                    case BidiType.RLE:
                    case BidiType.RLO:
                    case BidiType.AN:
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends to the two lists in step, so position i in types is the class of position i in
        /// chars. Null or empty text adds nothing.
        /// </summary>
        public void appendBidiTypes(RenderingContext rc,GenericList types,GenericList chars)
        {
            if (_text == null || _text.Length == 0) {
                return;
            }
            BidiTypeResolver resolver = rc.getBidiTypeResolver();
            for (int i = 0; i < _text.Length; i++) {
                char ch = _text[i];
                BidiType type = resolver.getType(ch);
                types.Add(type);
                chars.Add(ch);
            }
        }
        /// <summary>
        /// Creates the buffer on first use, so appending works on an inline that never had text
        /// set.
        /// </summary>
        public void append(char ch)
        {
            if (_text == null) {
                _text=new StringBuilder();
            }
            _text.Append(ch);
        }


		#endregion

		#region Protected

		public virtual bool isLineBreak() {
			return false;
		}

		public override bool canContainCharacterData() {
			return true;
		}

		#endregion

		/// <summary>
		/// Counts characters after trimming whitespace at both ends, so interior spaces count. "  a
		/// b  " gives 3, whereas getEstimatedCharCount gives 2.
		/// </summary>
		public int getLetterCount() {
			int count = 0;
			if (_text != null) {
				if (_text.Length > 0) {
					string chars = _text.ToString();
					count = chars.Trim().Length;
				}
			}
			return count;
		}

		#region Fields
		private bool _insideABasicLink;
        protected StringBuilder _text;
        #endregion
    }
}
