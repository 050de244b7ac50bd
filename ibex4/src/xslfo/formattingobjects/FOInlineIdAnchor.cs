/*
 * An inline that makes id-anchor words tied to the rendering context's current page, and keeps a
 * content flag that callers set and read.
 */
using xslfo.formattingobjects.properties;
using xslfo.renderer;
using xslfo.interfaces;

namespace xslfo.formattingobjects
{
    internal class FOInlineIdAnchor : FOInline, IWordFactory_WordHasText
    {	
        /// <summary>
        /// Stays false until setHasContent is called.
        /// </summary>
        private bool           _hasContent = false;

        public FOInlineIdAnchor(RenderingContext rc) : base(rc) {}
        public FOInlineIdAnchor(RenderingContext rc, string str)
            : base(rc, str) {}
        /// <summary>
        /// The page is read when make is called, so each word records whichever page is current at
        /// that moment.
        /// </summary>
        public FOWord make(float fontSize, RenderingContext rc)
        {
            FOWord foWord = new FOWordIdAnchor(rc, fontSize, rc.getCurrentPage());
            return foWord;
        }
        public void setHasContent(bool arg)
        {
            _hasContent = arg;
        }
        public bool hasContent()
        {
            return _hasContent;
        }
    }
}
