/*
 * Declares area types: a bare width-and-height holder, an attribute-carrying area that owns one
 * such holder, a page viewport area built on it, and a page reference area that carries attributes
 * but no size holder.
 */
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.logical {

    /// <summary>
    /// Summary description for NonRotateableArea.
    /// </summary>
    class NonRotateableArea {
        public int width;
        public int height;
    }
       class FixedOrientationArea : ObjectWithAttributes, AReferenceArea
    {
           public NonRotateableArea nonrotateablearea = new NonRotateableArea();

           public FixedOrientationArea(RenderingContext rc)
               : base(rc)
           {
           }
    }

    class PageViewportArea : FixedOrientationArea
    {
        public PageViewportArea(RenderingContext rc) : base(rc) { }
    }


    class PageReferenceArea : ObjectWithAttributes, AReferenceArea
    {
        public PageReferenceArea(RenderingContext rc) : base(rc) { }
    }
}
