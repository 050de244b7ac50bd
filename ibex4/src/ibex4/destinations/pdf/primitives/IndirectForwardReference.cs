/*
 * Emits a PDF reference through an XObjectPlaceHolder. writeAsPDF passes the rendering context to
 * the placeholder's getReference, and emits nothing when no placeholder was supplied.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.primitives
{
    internal class IndirectForwardReference : Primitive
    {
        private XObjectPlaceHolder _contained;

        public IndirectForwardReference(XObjectPlaceHolder contained)
        {
            _contained = contained;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            if (_contained != null)
            {
                _contained.getReference(rc);
            }
        }
    }
}
