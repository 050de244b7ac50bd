/*
 * PNG image records holding palette and alpha flags, a PLTE segment length and colour data, all
 * set from outside with no checks. The 32bpp ARGB and soft-mask subclasses clear the palette flag
 * at construction, and the ARGB one also asks for a transparency group.
 */
using System;

using ibex4.exceptions;
using ibex4.formattingobjects.inline ;
using ibex4.logical;
using ibex4.logging ;
using ibex4.renderer;

namespace ibex4.imageloaders {
    internal class LogicalImagePNG : LogicalImage {

        private bool _paletteUsed;
        private bool _alphaChannelUsed;
        private int _PLTEsegmentLength = 0 ;
        private byte [] _colorData = null ;

        public void setPaletteUsed(bool b) {
            this._paletteUsed = b;
        }
        public void setAlphaChannelUsed(bool b) {
            this._alphaChannelUsed = b;
        }

        public bool getPaletteUsed() {
            return _paletteUsed;
        }
        public bool getAlphaChannelUsed() {
            return _alphaChannelUsed;
        }
        public int getPLTESegmentLength()
        {
            return _PLTEsegmentLength;
        }
        public void setPLTESegmentLength ( int a ){
            _PLTEsegmentLength = a ;
        }
        /// <summary>
        /// Keeps its own copy, so later changes to the caller's array do not reach this image, and
        /// null clears the stored data. getColorData, by contrast, hands out the internal array
        /// itself.
        /// </summary>
        public void setColorData ( byte [] data )
        {
            if ( data == null ) { _colorData = null ; return ; }
            _colorData = new byte [ data.Length ];
            Array.Copy ( data , 0 , _colorData,0, data.Length );
        }
        public byte [] getColorData () { return _colorData ; }
    }
    internal class LogicalImagePNG_Format32bppArgb : LogicalImagePNG {
        public LogicalImagePNG_Format32bppArgb() {
            setPaletteUsed(false);
        }
        public override bool getUseTransparencyGroup()
        {
            return true;
        }
    }
    internal class LogicalImageSMask : LogicalImagePNG {
        public LogicalImageSMask() {
            setPaletteUsed(false);
        }
    }
}
