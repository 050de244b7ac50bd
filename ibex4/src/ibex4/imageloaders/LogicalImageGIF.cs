/*
 * Image types for GIF, JPEG and BMP built on DotNetImage. GIF images track whether an alpha
 * channel is used and count as indexed only for the 1, 4 or 8 bits-per-pixel indexed pixel
 * formats. The 8bpp subclass fixes that format at construction and asks for a transparency group.
 * All three types report a palette as used.
 */
using System.Drawing.Imaging;
using ibex4.collections;
using ibex4.creation;
using ibex4.exceptions;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders {
    internal class LogicalImageGIF : DotNetImage {

        public void setAlphaChannelUsed(bool b) {
            this.alphaChannelUsed_ = b;
        }
        public bool getPaletteUsed()
        {
            return true; // GIF has a palette
        }
        private bool alphaChannelUsed_ = false ;
        public bool getAlphaChannelUsed() {
            return alphaChannelUsed_ ;
        }
      
        /// <summary>
        /// Decided from the current pixel format on each call, so the answer follows any later
        /// setPixelFormat.
        /// </summary>
        public override bool getIsIndexed()
        {
            PixelFormat f = getPixelFormat() ; 
            switch ( f )
                {
                case PixelFormat.Format1bppIndexed: return true ;
                case PixelFormat.Format4bppIndexed: return true ;
                case PixelFormat.Format8bppIndexed: return true ;
                default: return false ;
                }
        }
    }

    internal class LogicalImageGIF_8bpp_Indexed : LogicalImageGIF {
        /// <summary>
        /// Setting the format here makes getIsIndexed return true for every instance of this type.
        /// </summary>
        public LogicalImageGIF_8bpp_Indexed()
        {
            setPixelFormat(PixelFormat.Format8bppIndexed);
        }
        public override bool getUseTransparencyGroup()
        {
            return true;
        }        
    }
    internal class LogicalImageJPEG : DotNetImage {
        public bool getPaletteUsed()
        {
            return true;
        }


    }
    internal class LogicalImageBMP : DotNetImage {

        public bool getPaletteUsed()
        {
            return true;
        }
    }
}
