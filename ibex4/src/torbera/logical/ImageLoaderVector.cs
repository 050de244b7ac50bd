/*
 * VectorImage holds vector bytes, used fonts, resource usage and width/height strings.
 * computeDimensions fills in missing or unitless strings and then resolves them through Width and
 * Height properties against a word to set the size. LogicalImagePNG only stores PNG flags, the
 * palette segment length and a private copy of the color data.
 */
namespace torbera.logical {
    using xslfo.utils.helpers;
    using xslfo.utils;
    using xslfo.renderer;
    using xslfo.collections;
    using System.IO;
    using xslfo.fonts;
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.properties;
    using xslfo.properties.generated;
    internal class VectorImage : LogicalImage
    {
        public void setUsedFonts(UsedFontCollection fonts)
        {
            _usedFonts = fonts;
        }

        public UsedFontCollection getUsedFonts()
        {
            return _usedFonts;
        }

        public void setVectorData(MemoryStream ms)
        {
            // ToArray copies the stream's whole contents whatever its Position is, so later writes
            // to the stream do not change the stored bytes.
            _vectorData = ms.ToArray();
        }

        public byte[] getVectorData()
        {
            return _vectorData;
        }

        public ResourceUsage getResources()
        {
            return _resources;
        }

        public void setDimensionsFromXML(int widthInPts, int heightInPts)
        {
            // Each integer gets a "px" suffix, so 200 becomes "200px".
            _xmlHeight = System.Convert.ToString(heightInPts) + "px";
            _xmlWidth = System.Convert.ToString(widthInPts) + "px";
        }

        public override void computeDimensions(RenderingContext rc, FOWordGraphic word)
        {
            // A missing or empty dimension defaults to "100%". The fields are overwritten, so
            // later calls see the filled-in strings.
            if ((_xmlWidth == null) || (_xmlWidth.Length == 0))
            {
                _xmlWidth = "100%";
            }
            if ((_xmlHeight == null) || (_xmlHeight.Length == 0))
            {
                _xmlHeight = "100%";
            }
            // Only a trailing digit triggers the suffix. "150" becomes "150px", while "2in" or
            // "100%" stay unchanged.
            char lastChar = _xmlWidth[_xmlWidth.Length - 1];
            if (CharHelper.IsDigit(lastChar))
            {
                _xmlWidth = _xmlWidth + "px";
            }
            lastChar = _xmlHeight[_xmlHeight.Length - 1];
            if (CharHelper.IsDigit(lastChar))
            {
                _xmlHeight = _xmlHeight + "px";
            }
            // With a null word the strings are still filled in, but no size is set.
            if (word != null)
            {
                Property fa = new WidthProperty(rc);
                fa.setReadOnly(false);
                fa.setSpecified(rc, _xmlWidth);
                int ewidth = fa.getMps(word);
                fa = new HeightProperty(rc);
                fa.setReadOnly(false);
                fa.setSpecified(rc, _xmlHeight);
                int eheight = fa.getMps(word);
                setHeightMps(eheight);
                setWidthMps(ewidth);
            }
        }

        public void setResourceUsage(ResourceUsage usage)
        {
            _resources = usage;
        }

        UsedFontCollection _usedFonts;
        byte[] _vectorData;
        string _xmlWidth;
        string _xmlHeight;
        /// <summary>
        /// This starts as a fresh instance, so getResources returns non-null until setResourceUsage
        /// replaces it.
        /// </summary>
        ResourceUsage _resources = new ResourceUsage();
    }

    internal class LogicalImagePNG : LogicalImage
    {
        public void setPaletteUsed(bool b)
        {
            _paletteUsed = b;
        }

        public void setAlphaChannelUsed(bool b)
        {
            _alphaChannelUsed = b;
        }

        public bool getPaletteUsed()
        {
            return _paletteUsed;
        }

        public bool getAlphaChannelUsed()
        {
            return _alphaChannelUsed;
        }

        public int getPLTESegmentLength()
        {
            return _PLTEsegmentLength;
        }

        public void setPLTESegmentLength(int a)
        {
            _PLTEsegmentLength = a;
        }

        public void setColorData(byte[] data)
        {
            if (data == null)
            {
                _colorData = null;
                return;
            }
            // The array is copied, so the caller's later changes do not reach this image. Null
            // clears the data.
            _colorData = new byte[data.Length];
            System.Array.Copy(data, 0, _colorData, 0, data.Length);
        }

        public byte[] getColorData()
        {
            return _colorData;
        }

        bool _paletteUsed;
        bool _alphaChannelUsed;
        int _PLTEsegmentLength;
        byte[] _colorData;
    }
}
