/*
 * Abstract font type built from a LogicalFont. It adds no behaviour of its own, and Clone defers
 * to Font.Clone.
 */
using System;
using torbera;
using torbera.fonts;
using xslfo.renderer;
using xslfo.collections;

namespace torbera.destinations.pdf.fonts
{
	/// <summary>
	/// Summary description for KernedFont.
	/// </summary>
	internal abstract class KernedFont : Font, ICloneable
	{
		public KernedFont(LogicalFont logical) : base(logical)
		{
		}

		public override object Clone()
		{
			return base.Clone();
		}
	}
}
