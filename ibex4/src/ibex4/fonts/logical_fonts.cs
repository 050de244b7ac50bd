/*
 * Implements the font objects for TrueType fonts embedded as Unicode fonts. LogicalCompositeFont
 * owns one LogicalCIDFontType2, created in its constructor, and forwards widths, code-point
 * support, names and line metrics to it. It also keeps its own reference to the source
 * TTFileInMemory, which it uses for the file name. LogicalCIDFontType2 gets a width by mapping a
 * code point to a glyph index, reading that glyph's metric and converting it through the file's
 * head table. Its decoration offsets come straight from the TTF file. BoldFontShim wraps any
 * ILogicalFont and forwards every call to it unchanged.
 */
using System;

using ibex4.fonts.truetype.tables;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.creation;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.fonts {
   /**
    * Represents a TrueType font embedded in the PDF.
    */

   internal class LogicalCIDFontType2 : LogicalTrueTypeFont  {

      private string _windowsName;
      /// <summary>
      /// Keyed by code point. getWidthOf and getSupportsCodePoint read it without a null check, so
      /// setUnicodeToGlyphIndexes must run before either is called.
      /// </summary>
      private GenericMap _unicodeToGlyphIndex ;
      /// <summary>
      /// Read by getGlyphForIndex, with the index as the key; a missing entry yields glyph 0.
      /// </summary>
      private GenericMap _glyphIndexToUnicode ;
      /// <summary>
      /// Indexed by glyph index; getWidthOf treats any index outside 0 to Length-1 as an error and
      /// returns the fallback width.
      /// </summary>
      private GlyphMetric [] _metrics ;
      
      private int _default_width = 500 ;

      public void setDefaultWidth ( int i ) {
          _default_width = i ; }

      public void setGlyphMetrics ( GlyphMetric [] metrics) {
          _metrics = metrics ; }

      public GlyphMetric [] getGlyphMetrics () { 
          return _metrics; }

      public void setUnicodeToGlyphIndexes ( GenericMap unicodeToGlyph , GenericMap glyphToUnicode )
      {
          _unicodeToGlyphIndex = unicodeToGlyph ;
          _glyphIndexToUnicode = glyphToUnicode ;
      }

      public GenericMap getUnicodeToGlyphIndex ()
      {
          return _unicodeToGlyphIndex ;
      }
          /// <summary>
          /// Returns the width scaled by size, in the units produced by the head table's
          /// convertTTFToPDF. A nonzero code point replaces the glyphIndex argument with its mapped
          /// glyph. Code point 0 uses the caller's glyphIndex as given. Each failure (unmapped code
          /// point, no metrics, index out of range) logs a warning and returns 1000 * size
          /// unconverted, for example 12000 at size 12.
          /// </summary>
          public override int getWidthOf(int code_point, int glyphIndex, float size) {

          if ( code_point == 8203 ) return 0; // zero width space
          if ( code_point == 8288 ) return 0; // word joiner

         object glyphOb = null ;

          if ( code_point != 0 )
          {
              glyphOb = null ;
              if ( _unicodeToGlyphIndex.ContainsKey ( code_point ) )
              {
                  glyphOb = _unicodeToGlyphIndex [ code_point ];
              }
              if ( glyphOb == null )
              {
                  // An unmapped low surrogate returns 0 with no warning; any other unmapped code
                  // point warns and gets the full 1000 * size fallback.
                  if(CharacterProcessor.getIsLowSurrogate(code_point ) == false)
                  {
                      Logger.getLogger().warning("No glyph index found for code point "+ CharUtils.expandcharCode ( code_point ) );
                      return (int) ( 1000 * size);
                  }
                  return 0; 
              }

              glyphIndex = IntHelper.intFromObject ( glyphOb );
          }

          if ( _metrics == null )
          {
              ibex4.logging.Logger.getLogger().warning("metrics not set for font");
              return (int) ( 1000 * size ) ; }

          if ( glyphIndex < 0 || glyphIndex >= _metrics.Length )
          {
              ibex4.logging.Logger.getLogger().warning("Out of range getting metrics for code point "+ ibex4.utils.CharUtils.expandcharCode(code_point) );
              return (int) ( 1000 * size ) ;
          }

          // Scales and truncates before converting: a 600-unit glyph at size 10 gives 6000, which
          // is then passed to convertTTFToPDF.
          int width = (int) ( _metrics [ glyphIndex ].getWidth () * size ) ;
		  width = this.getTTFile().getHeadTable().convertTTFToPDF ( width ) ;
          return width ;
          }        public override string getSourceFileName()
        {
            return getTTFile().getFileName() ;
        }
        public override bool getIsUnicode()
        {
            return true ;
        }

        public override string getWindowsName () {
            return _windowsName; }

        public override void setWindowsName ( string s ) {
            _windowsName = s ; 
        }

        /// <summary>
        /// Same lookup, with the warning for a missing entry left on.
        /// </summary>
        public int getGlyphForIndex(int index) { return getGlyphForIndex(index, false); }
         /// <summary>
         /// Looks the index up in _glyphIndexToUnicode. With no entry it returns 0, and it warns
         /// unless suppressError is true.
         /// </summary>
         public int getGlyphForIndex(int index, bool suppressError) {
            object o = _glyphIndexToUnicode [ index ] ;
            if ( o == null ) 
                {
                if (suppressError == false)
                    {
                    Logger.getLogger().warning("shaping error font has no glyph for index " + index);
                }
                return 0 ; // might at least print
            }
            return IntHelper.intFromObject( o ) ; }
 

        public override int getUnderlineThickness() { 
            return _font_file_in_memory.getUnderlineThickness() ; }

        public override int getUnderlineOffset() { 
            return _font_file_in_memory.getUnderlineOffset(); }

        public override int getOverlineOffset() {
            return _font_file_in_memory.getOverlineOffset() ; }

        public override int getStrikeoutThickness() { 
            return _font_file_in_memory.getStrikeoutThickness() ; }

        public override bool getIsSymbol() {
            return _font_file_in_memory.getIsSymbolFont() ; }


        public override int getStrikeoutOffset() { 
            return _font_file_in_memory.getStrikeoutOffset() ; }

        public override int getSuperscriptOffset() { 
            return _font_file_in_memory.getSuperscriptOffset() ; }

        public override int getSubscriptOffset() { 
            return _font_file_in_memory.getSubscriptOffset() ; }

        /// <summary>
        /// True only when the code point has an entry in the Unicode-to-glyph map, the same test
        /// getWidthOf applies before its fallback.
        /// </summary>
        public override bool getSupportsCodePoint (int code_point) { 
            return _unicodeToGlyphIndex.ContainsKey ( code_point ) ; }

        /// <summary>
        /// Reports false when no TTF file is attached; the other metric getters here use the file
        /// without that check.
        /// </summary>
        public override bool getWindowsIsBold() { 
            if ( _font_file_in_memory == null ) return false ;
            return _font_file_in_memory.getWindowsIsBold(); }

        public override bool getWindowsIsItalic() { 
            if ( _font_file_in_memory == null ) return false ;
            return _font_file_in_memory.getWindowsIsItalic() ; }
    }

   /// <summary>
   /// Delegates almost everything to the descendant it creates in its constructor. Glyph maps,
   /// metrics and the base font name can only be set through getDescendant().
   /// </summary>
   internal class LogicalCompositeFont : LogicalKernedFont {
       private LogicalCIDFontType2 _descendant ;
       private TTFileInMemory _source;
       public LogicalCIDFontType2 getDescendant ()
       {
           return _descendant ;
       }

       public LogicalCompositeFont () {
           _descendant = new LogicalCIDFontType2();
       }

       /// <summary>
       /// Must run before getSourceFileName, which reads _source. The same file goes to the
       /// descendant so its width conversion and line metrics use it.
       /// </summary>
       public void setTTFFile ( TTFileInMemory file )
       {
           _source = file;
           _descendant.setTTFFile(file);
       }

       /// <summary>
       /// The name is stored on the descendant, set there through setBaseFont.
       /// </summary>
       public override string getBaseFont () { 
          return _descendant.getBaseFont() ;
       }
       public override string getSourceFileName()
       {
           return _source.getFileName();
       }
        /// <summary>
        /// Falls back to 1000 * fontSize without a descendant, the same value the descendant
        /// returns on its own failures.
        /// </summary>
        public override int getWidthOf ( int code_point, int glyphIndex, float fontSize)
        {
            
            if (_descendant == null){ return (int) ( 1000 * fontSize ) ;  }
            return _descendant.getWidthOf ( code_point, glyphIndex, fontSize );
        }
        public override bool getSupportsCodePoint ( int code_point )
        {
            if ( _descendant == null ) return false ;
            return _descendant.getSupportsCodePoint(code_point) ;                
        }
       public TTFileInMemory getSource () { 
          return _source ; }
       
        public override bool getIsUnicode()
        {
            return true ;
        }
 
        public override String getWindowsName () {
            return _descendant.getWindowsName(); }
        public override bool getIsSymbol()
        {
            return _descendant.getIsSymbol();
        }
        public override void setWindowsName ( String s ) {
            _descendant.setWindowsName ( s ) ; }

        public int getGlyphForIndex(int index) { return getGlyphForIndex(index, false); }
 
       public int getGlyphForIndex(int index,bool supressError){
           return _descendant.getGlyphForIndex(index,supressError);
   }

       /// <summary>
       /// Passes the subset flag to the descendant first and then records it on this font through
       /// the base class, so both objects get it.
       /// </summary>
       public override void canSubset(bool subset){
           if (_descendant != null) {_descendant.canSubset(subset);}
           base.canSubset(subset);
           }

       public override int getUnderlineThickness() { 
           return _descendant.getUnderlineThickness() ; }

       public override int getUnderlineOffset() { 
           return _descendant.getUnderlineOffset() ; }

       public override int getOverlineOffset() { 
           return _descendant.getOverlineOffset(); }

       public override int getStrikeoutThickness() { 
           return _descendant.getStrikeoutThickness() ; }

       public override int getStrikeoutOffset() { 
           return _descendant.getStrikeoutOffset() ; }

       public override int getSuperscriptOffset() { 
           return _descendant.getSuperscriptOffset() ; }

       public override int getSubscriptOffset() { 
           return _descendant.getSubscriptOffset() ; }

       public override bool getWindowsIsBold() { 
           return _descendant.getWindowsIsBold() ; }

       public override bool getWindowsIsItalic() { 
           return _descendant.getWindowsIsItalic() ; }
    }

/// <summary>
/// Wraps another ILogicalFont and forwards every member to it unchanged, adding no behaviour of its
/// own; getRealFont exposes the wrapped instance.
/// </summary>
internal class BoldFontShim : ILogicalFont, ILogicalFontRO
{
    public BoldFontShim(ILogicalFont font) 
        { _real_font = font ; }

    public ILogicalFont getRealFont(){ return _real_font ;}
    private ILogicalFont _real_font;

    public void setUniqueName ( string s ) 
    { _real_font.setUniqueName(s) ; }

    public void setWritten ( bool b ) 
    { _real_font.setWritten(b); }

    public void setWindowsName(string name) 
    { _real_font.setWindowsName(name);}        

    public string getSourceFileName()
    {
        return _real_font.getSourceFileName();
    }

	public bool getWritten ()
	{
		return _real_font.getWritten();
	}
		public bool getIsSymbol ()
	{
		return _real_font.getIsSymbol();
	}
	public int getAscender ()
	{
		return _real_font.getAscender();
	}
	public int getDescender ()
	{
		return _real_font.getDescender();
	}
	public bool isBuiltIn ()
	{
		return _real_font.isBuiltIn();
	}
	public int getWidthOf ( int ch, int glyphIndex, float size )
	{
		return _real_font.getWidthOf ( ch, glyphIndex, size );
	}
	public bool getSupportsCodePoint ( int code_point )
	{
		return _real_font.getSupportsCodePoint ( code_point );
	}
	public String getUniqueName ()
	{
		return _real_font.getUniqueName ();
	}
	public int getKerningX ( int c1, int c2 )
	{
		return _real_font.getKerningX ( c1, c2 );
	}
	public String getBaseFont ()
	{
		return _real_font.getBaseFont ();
	}

	public bool getIsUnicode ()
	{
		return _real_font.getIsUnicode ();
	}
	public string getWindowsName ()
	{
		return _real_font.getWindowsName ();
	}
    /// <summary>
    /// Virtual, unlike the other forwarding members, so a subclass can change how the subset flag
    /// reaches the wrapped font.
    /// </summary>
    public virtual void canSubset(bool subset){
		_real_font.canSubset ( subset );
	}
	public bool getShouldSubset ()
	{
		return _real_font.getShouldSubset();
	}
    public int getUnderlineThickness ()
    {
        return _real_font.getUnderlineThickness();
    }
    public int getUnderlineOffset ()
    {
        return _real_font.getUnderlineOffset();
    }
    public int getOverlineOffset ()
    {
        return _real_font.getOverlineOffset();
    }
    public int getStrikeoutThickness ()
    {
        return _real_font.getStrikeoutThickness();
    }
    public int getStrikeoutOffset ()
    {
        return _real_font.getStrikeoutOffset();
    }
    public int getSuperscriptOffset ()
    {
        return _real_font.getSuperscriptOffset();
    }
    public int getSubscriptOffset ()
    {
        return _real_font.getSubscriptOffset();
    }
    public bool getWindowsIsBold ()
    {
        return _real_font.getWindowsIsBold();
    }
    public bool getWindowsIsItalic ()
    {
        return _real_font.getWindowsIsItalic();
    }
}
}
