/*
 * Stream-backed PDF dictionary that also carries a Name; getName returns null until setName is
 * called.
 */
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.interfaces;

namespace ibex4.renderer
{
	internal abstract class XternalObject : PDFDictionaryWithStream
	{
		Name objName;

		public XternalObject (int number) : base (number)
		{
			return;
		}

		public Name getName ()
		{
			return objName;
		}

		public void setName (Name n)
		{
			objName = n;
		}
	}
}
