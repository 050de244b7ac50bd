/*
 * Abstract base for fonts that keeps metrics set by a loader (ascender, descender, underline,
 * overline, strikeout and script offsets) in fields with plain setters and overridable getters.
 * Widths, kerning, code point support, naming and the source file are left to subclasses.
 * Subclasses can override the getters to take metrics from elsewhere instead of these fields. The
 * written and subset flags and the unique name are stored here for whatever code emits the font,
 * which sets and reads them through the paired accessors.
 */
using System;

using ibex4.logging;

namespace ibex4.fonts
{
	/// <summary>
	/// Summary description for LogicalFont.
	/// </summary>
	abstract class LogicalFont : ibex4.interfaces.ILogicalFont, ibex4.interfaces.ILogicalFontRO
	{
		private int _descender = 0; // in ems
		
		public int 	_strikeoutSize = 0; // in ems
		public int 	_strikeoutPosition = 0; // in ems
		public int 	_subscriptOffset = 0; // in ems
		public int 	_superscriptOffset = 0; // in ems

		private int _underlinePosition = 0; // in ems
		private int _underlineThickness = 0; // in ems
		private int _overlineThickness = 0; // in ems
		/// <summary>
		/// Starts at -1 so a font whose ascender was never set is caught by the check in
		/// getAscender.
		/// </summary>
		private int _ascender=-1;
		private string  _uniqueName;
		private bool    _written;
		private bool    _implementsSubscriptAndSuperscript;
		private bool    _subset;
		
		public abstract int getWidthOf(int ch, int glyphIndex, float size);
		public abstract int getKerningX(int c1, int c2);
		public abstract bool getSupportsCodePoint(int code_point);

		public abstract string getBaseFont();

		public   void setUniqueName(string name)
		{
			_uniqueName = name;
		}
		public   string getUniqueName()
		{
			return _uniqueName;
		}
		public   bool getWritten()
		{
			return _written;
		}
		
		public   void setWritten(bool  written)
		{
			_written = written;
		}

		public abstract bool getIsUnicode();

		public virtual bool getIsSymbol()
		{
			return false;
		}

		public virtual void canSubset(bool subset)
		{
			_subset = subset;
		}

		public bool getShouldSubset()
		{
			return _subset;
		}
		
		public virtual int getAscender()
		{
            // Both the unset -1 and a zero value are logged as severe, yet the value is still
            // returned, so callers must cope with a non-positive ascender.
            if (_ascender <= 0)
            { 
                Logger.getLogger().severe("font ascender is 0");
            }
			return _ascender;
		}
		
		public void setAscender(int a)
		{
			_ascender = a;
			// Only exactly zero is logged here; a negative value is stored without a log and is
			// logged later by getAscender.
			if ( _ascender == 0 )
			{
				Logger.getLogger().severe("font ascender is 0");
			}
		}
		public abstract string getSourceFileName();
		
		public void setUnderlinePositionAndThickness(int position, int thickness)
		{
			_underlinePosition = position;
			_underlineThickness = thickness;
		}

		public void setOverlineThickness(int thickness)
		{
			_overlineThickness = thickness;
		}

		public virtual int getUnderlineThickness()
		{
			return _underlineThickness;
		}
		public virtual int getUnderlineOffset()
		{
			return _underlinePosition;
		}
		public virtual int getOverlineOffset()
		{
			return _overlineThickness;
		}
		public virtual int getStrikeoutThickness()
		{
			return _strikeoutSize;
		}
		public virtual int getStrikeoutOffset()
		{
			return _strikeoutPosition;
		}

		public void setStrikeoutDetails(int size, int position)
		{
			_strikeoutSize = size;
			_strikeoutPosition = position;
		}

		/// <summary>
		/// Superscript comes first in the arguments; calling this is what turns on
		/// implementsSubscriptAndSuperscript, even when both offsets are zero.
		/// </summary>
		public void setScriptPositions(int superscript, int sub)
		{
			_subscriptOffset = sub;
			_superscriptOffset = superscript;
			_implementsSubscriptAndSuperscript = true;
		}
		
		public bool implementsSubscriptAndSuperscript()
		{
			return _implementsSubscriptAndSuperscript;
		}

		public virtual int getSuperscriptOffset()
		{
			return _superscriptOffset;
		}

		public virtual int getSubscriptOffset()
		{
			return _subscriptOffset;
		}

		public virtual int getDescender()
		{
			return _descender;
		}

		public void setDescender(int a)
		{
			_descender = a;
		}

		public virtual bool isBuiltIn()
		{
			return false;
		}
		
		abstract public void setWindowsName( String name);
		abstract public String getWindowsName();
		abstract public bool getWindowsIsBold();
		abstract public bool getWindowsIsItalic();
	}
}
