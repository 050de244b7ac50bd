/*
 * Holds a vector drawing that has already been produced: its bytes, the fonts and resources it
 * uses, and any nested images. Resources and nested images start as empty objects, while fonts and
 * data start as null.
 */
using System.IO;

using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.imageloaders {
    internal class VectorImage : LogicalImage {

        private UsedFontCollection _usedFonts = null ;
        public void setUsedFonts ( UsedFontCollection fonts )
        {
            _usedFonts = fonts ;
        }
        public UsedFontCollection getUsedFonts ()
        {
            return _usedFonts ;
        }

        private byte [] _vectorData = null ;

        /// <summary>
        /// ToArray copies the whole stream whatever its position, so the caller may reuse or
        /// dispose the stream afterwards.
        /// </summary>
        public void setVectorData (MemoryStream ms)
        {
            _vectorData = ms.ToArray() ;
        }
        public byte [] getVectorData ()
        {
            return _vectorData ;
        }
        public ResourceUsage getResources()
        {
            return _resources ;
        }
        public override void computeDimensions(RenderingContext rc, FOExternalGraphic word)
        {
        }


        private ResourceUsage _resources = new ResourceUsage();

        public void setResourceUsage ( ResourceUsage usage )
        {
            _resources = usage ;
        }

        /// <summary>
        /// Starts as an empty list, so readers get an empty list rather than null unless
        /// setNestedImages passes null.
        /// </summary>
        private GenericList _nested_images = new GenericList();

        public void setNestedImages ( GenericList nested )
        {
            _nested_images = nested ;
        }

        public GenericList getNestedImages ()
        {
            return _nested_images ;
        }

    }
}
