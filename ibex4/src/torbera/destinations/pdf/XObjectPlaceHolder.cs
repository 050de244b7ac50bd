using torbera.destinations.pdf.primitives;
using xslfo.renderer;

namespace torbera.destinations.pdf
{
	/// <summary>XObjectPlaceHolder holds the name and object number of an XObject and writes a reference to it.</summary>
	internal class XObjectPlaceHolder 
	{
		private Name name;
		private int number;

		public XObjectPlaceHolder()
		{
		}

		/// <summary>
		/// Always false and null; the placeholder itself never creates or holds the object.
		/// </summary>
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
			this.name = new Name(s);
		}

		public Name getName()
		{
			return name;
		}

		/// <summary>
		/// Writes an indirect reference: the object number, a space, generation 0, then REF.
		/// setNumber must be called first or the number written is 0.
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
