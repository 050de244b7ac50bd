/*
 * Computes character widths and glyph lookups for a Unicode TrueType font through two maps and a
 * glyph metrics array, all supplied by setters before use. getWidthOf goes from character code to
 * glyph index to metric width, and then through the font file's head conversion. Any step that
 * fails gives a fallback width of 1000 times the size. getGlyphForIndex reads the reverse map and
 * falls back to 0.
 */
namespace torbera.fonts {
using xslfo.collections;
using xslfo.utils.helpers;
using torbera.fonts;
using torbera.logging;
using System;
internal class LogicalCIDFontType2 : LogicalTrueTypeFont
{
    public LogicalCIDFontType2()
    {
    }

    public void setDefaultWidth(int i)
    {
        defaultWidth_ = i;
    }

    public void setGlyphMetrics(GlyphMetric[] metrics)
    {
        _metrics = metrics;
    }

    public GlyphMetric[] getGlyphMetrics()
    {
        return _metrics;
    }

    public void setUnicodeToGlyphIndex(GenericMap unicodeToGlyph, GenericMap glyphToUnicode)
    {
        _unicodeToGlyphIndex = unicodeToGlyph;
        _glyphIndexToUnicode = glyphToUnicode;
    }

    public GenericMap getUnicodeToGlyphIndex()
    {
        return _unicodeToGlyphIndex;
    }

    public override int getWidthOf(char characterCode, float size)
    {
        // The map is keyed by the character's int code. An absent entry returns null here rather
        // than throwing, since the next line tests for null.
        object index = _unicodeToGlyphIndex[(int) characterCode];
        if (index == null)
        {
            Logger logger = Logger.getLogger();
            logger.warning("No glyph index found for character code " + CharUtils.expandcharCode(characterCode));
            return (int) (1000f * size);
        }
        // This unboxes, so the stored value must be a boxed int or the cast throws
        // InvalidCastException.
        int gNo = (int) index;
        if (_metrics == null)
        {
            System.Console.WriteLine("metrics not set for font");
            return (int) (1000f * size);
        }
        int gm = gNo;
        if ((gm < 0) || (gm >= _metrics.Length))
        {
            Logger logger = Logger.getLogger();
            logger.warning("Out of range getting metrics for character code " + CharUtils.expandcharCode(characterCode));
            return (int) (1000f * size);
        }
        // The cast truncates before the head conversion. For example, width 1229 at size 0.5 gives
        // 614.
        int tentative = (int) (_metrics[gm].getWidth() * size);
        tentative = getTTFile().getHead().convertTTFToPDF(tentative);
        return tentative;
    }

    public override string getSourceFileName()
    {
        return this.getTTFile().getFileName();
    }

    public override bool isUnicode()
    {
        return true;
    }

    public override string getWindowsName()
    {
        return _windowsName;
    }

    public override void setWindowsName(string s)
    {
        _windowsName = s;
    }

    public int getGlyphForIndex(int index)
    {
        // An absent key is logged, and glyph 0 is returned instead of throwing.
        object pair = _glyphIndexToUnicode[index];
        if (pair == null)
        {
            Logger logger = Logger.getLogger();
            logger.warning("shaping error font has no glyph for index " + index);
            return 0;
        }
        else
        {
            return IntHelper.intFromObject(pair);
        }
    }

    private string _windowsName;

    private GenericMap _unicodeToGlyphIndex;
    private GenericMap _glyphIndexToUnicode;
    private GlyphMetric[] _metrics;
    int defaultWidth_ = 500;
}
}
