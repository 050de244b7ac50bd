/*
 * Writes an indirect reference by delegating to the contained object's getReference; with null,
 * nothing is written.
 */
using torbera.destinations.pdf.primitives;
using xslfo.renderer;
using xslfo.stylish.values;
using torbera.logging;
using torbera.interfaces;

namespace torbera.destinations.pdf.primitives
{
	class IndirectReference : Primitive
	{
		private torbera.interfaces.IHasReference _contained;

		public IndirectReference(torbera.interfaces.IHasReference contained)
		{
			_contained=contained;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			if (_contained != null )
			{
				_contained.getReference(rc);
			}
		}
	}
}
