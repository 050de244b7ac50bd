/*
 * A composite font that creates one LogicalCIDFontType2 descendant and passes base font, width,
 * Windows name and glyph lookups on to it. setTTFFile stores the file here and hands it to the
 * descendant, so both read the same file.
 */
namespace torbera.fonts {
using xslfo.collections;
internal class LogicalCompositeFont : LogicalKernedFont
{
    public LogicalCIDFontType2 getDescendant()
    {
        return _descendant;
    }

    public LogicalCompositeFont()
    {
        _descendant = new LogicalCIDFontType2();
    }

    public void setTTFFile(TTFileInMemory file)
    {
        _source = file;
        _descendant.setTTFFile(file);
    }

    public override string getBaseFont()
    {
        return _descendant.getBaseFont();
    }

    /// <summary>
    /// _source stays null until setTTFFile is called.
    /// </summary>
    public override string getSourceFileName()
    {
        return _source.getFileName();
    }

    public override int getWidthOf(char c, float fontSize)
    {
        // The fallback is 1000 per unit of size, for example 10000 at size 10.
        if (_descendant == null)
        {
            return(int)(1000f * fontSize);
        }
        int rval = _descendant.getWidthOf(c, fontSize);
        return rval; 
    }

    public TTFileInMemory getSource()
    {
        return _source;
    }

    public override bool isUnicode()
    {
        return true;
    }

    public override string getWindowsName()
    {
        return _descendant.getWindowsName();
    }

    public override void setWindowsName(string s)
    {
        _descendant.setWindowsName(s);
    }

    public int getGlyphForIndex(int index)
    {
        return _descendant.getGlyphForIndex(index);
    }

    private LogicalCIDFontType2 _descendant;
    private TTFileInMemory _source;
}
}
