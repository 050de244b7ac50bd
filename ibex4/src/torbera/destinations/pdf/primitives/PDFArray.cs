using System;
using torbera.interfaces;

namespace torbera.destinations.pdf.primitives
{
	/// <summary>
	/// a normal PDF array, like the MediaBox dictionary entry
	/// </summary>
	class PDFArray : Primitive
	{
		private Object[] values;
		public PDFArray(Object[] _v)
		{
			values = _v;
		}


		public override void writeAsPDF(xslfo.renderer.RenderingContext rc)
		{
			rc.openSquare();
			for (int i = 0; i < values.Length; i++)
			{
				// Elements that are not IWriteable are skipped silently, so they vanish from the
				// output array.
				if (values[i] is IWriteable)
				{
					if (i > 0)
					{
						rc.space();
					}
					((IWriteable)values[i]).writeAsPDF(rc);
				}
			}
			rc.closeSquare();
		}

	}
}
