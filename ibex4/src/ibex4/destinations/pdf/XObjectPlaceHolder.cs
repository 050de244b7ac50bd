/*
 * Holds a PDF name and an object number for a form XObject, and writes an indirect reference to
 * that number into a rendering context.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;

using ibex4.interfaces;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	class XObjectPlaceHolder
	{
		private ibex4.destinations.pdf.primitives.Name name = null;
		private int number = 0;

	    public XObjectPlaceHolder()
        {
        }

        public bool getObjectWasCreated()
        {
            return false;
        }

        public FormXObject getObject()
        {
            return null;
        }

        public void setName(string s)
        {
            name = new ibex4.destinations.pdf.primitives.Name(s);
        }

        public ibex4.destinations.pdf.primitives.Name getName()
        {
            return name;
        }

        /// <summary>
        /// Writes the stored number, a space, generation 0 and then Bytes.REF, so setNumber must
        /// run first or the reference points at object 0.
        /// </summary>
        public void getReference(RenderingContext rc)
        {
            rc.write(number);
            rc.space();
            rc.write(0);
            rc.write(Bytes.REF);
        }

        public void setNumber(int n)
	    {
		    number = n;
	    }

        public int getNumber()
	    {
		    return number;
	    }
	}
}
