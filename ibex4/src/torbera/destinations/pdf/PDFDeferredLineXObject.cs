/*
 * Holds an FOLine whose rendering is put off, together with the logical page it belongs to and the
 * width of the line's parent area at the moment of construction. Its font hook reports that fonts
 * are used, while getFonts leaves the map it is handed unchanged. The physical page number is a
 * constant zero.
 */
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using xslfo.collections;
using xslfo.datatypes;
using torbera.formattingobjects;
using torbera.constants;
using torbera.datatypes;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.renderer;


namespace torbera.destinations.pdf
{
    /// <summary>
    /// A form XObject that holds a deferred line.
    /// </summary>
    internal class PDFDeferredLineXObject : FormXObject, IEnumerateUsedFonts
    {

        private const int physicalPageNumber_ = 0;
        int logicalPageNumber_;

        xslfo.formattingobjects.FOLine deferredLine=null;

        /// <summary>
        /// Copied once from the parent's inline progression dimension, so later changes to the
        /// parent do not update it; stays 0 when the line has no parent.
        /// </summary>
        int savedWidthMps;		// original width as specified in the containing FO

        public PDFDeferredLineXObject(int logical, int objnumber, xslfo.formattingobjects.FOLine line)
            : base(objnumber)
        {
            logicalPageNumber_ = logical;
            deferredLine = line;
            // The line itself must not be null, because getParent is called on it without a check.
            if (line.getParent() != null)
            {
                savedWidthMps = line.getParent().area_inlineProgressionDimension;
            }
        }

        protected override bool usesFonts()
        {
            return true;
        }

        public void getFonts(xslfo.renderer.RenderingContext rc, xslfo.collections.GenericMap putHere)
        {
        }
        public xslfo.formattingobjects.FOLine getDeferredLine()
        {
            return deferredLine;
        }

        public int getLogicalPageNumber()
        {
            return logicalPageNumber_;
        }

        public int getPhysicalPageNumber()
        {
            return physicalPageNumber_;
        }

        public int getSavedWidthMps()
        {
            return savedWidthMps;
        }
    }
}
