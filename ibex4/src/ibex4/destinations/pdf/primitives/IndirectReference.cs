/*
 * Same pattern as the forward reference, but wraps any IHasReference. writeAsPDF hands the context
 * to its getReference, and does nothing when constructed with null.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.primitives
{
	internal class IndirectReference : Primitive
    {
        private IHasReference _contained;

        public IndirectReference(IHasReference contained)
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
