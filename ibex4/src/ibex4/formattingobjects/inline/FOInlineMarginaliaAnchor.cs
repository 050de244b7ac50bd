/*
 * Inline marginalia anchor holding the number given at construction, and rendered even when empty.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.inline 
{
	class FOInlineMarginaliaAnchor : FOInline
	{
		private int _marginalia_number;

		public FOInlineMarginaliaAnchor(RenderingContext rc, int number)
			: base(rc)
		{
			this._marginalia_number = number;
		}

		public override bool getRenderEvenIfEmpty()
		{
			return true;
		}

		public int getMarginaliaNumber()
		{
			return this._marginalia_number;
		}
	}
}
