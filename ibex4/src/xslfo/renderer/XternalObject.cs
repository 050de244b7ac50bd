/*
 * Abstract stream dictionary that also carries a Name, null until setName is called; each subclass
 * states whether it uses fonts.
 */
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils.helpers;
using xslfo.utils.renderer;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using torbera.utils;

namespace xslfo.renderer
{
	abstract class XternalObject : PDFDictionaryWithStream
	{
		private Name objName;

		protected abstract bool usesFonts ();
        
		public XternalObject (int number) : base (number)
		{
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
