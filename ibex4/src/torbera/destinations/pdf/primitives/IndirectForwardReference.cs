/*
 * Writes a reference by delegating to the placeholder's getReference; a null placeholder writes
 * nothing.
 */
using torbera.destinations.pdf.primitives;
using xslfo.renderer;
using xslfo.stylish.values;
using torbera.logging;

namespace torbera.destinations.pdf.primitives
{
	class IndirectForwardReference : Primitive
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
