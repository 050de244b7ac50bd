/*
 * Base for named PDF objects that track whether they have been written to the file. Each
 * constructor builds a public name from getPrefixForUniqueName plus a static counter that starts
 * at 100 and is shared by every subclass, so an "im" instance created and then a "tg" instance get
 * im100 and tg101. The prefix call is virtual, so the subclass override runs even during base
 * construction. The additional-objects list is created on the first addAdditionalObject call, so
 * getAdditionalObjects returns null until then. The dependent-object, pattern, shading and
 * nested-image hooks return null unless overridden.
 */
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf
{
	using System;
	using System.Text;

	using ibex4.interfaces;
	using logging;
	using primitives;
	using ibex4.collections;
	using renderer;
	
	abstract class XObject : PDFDictionaryWithStream, IWriteOnce, ibex4.interfaces.ANamedPDFObject
	{
		protected GenericList _additionalObjects;
		bool _written = false;

		String usersName = null;

		static long counter = 100L;
		Name _public_name;

		public XObject (int number) :
			base(number)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(getPrefixForUniqueName());
			sb.Append(Convert.ToString(counter++, utils.helpers.ByteHelper.NZFormat));
			String strNm = sb.ToString();
			_public_name = new Name(strNm);
			
		}
		public virtual String getPrefixForUniqueName(){
			return "im";
		}
		public String getUsersName()
		{
			return usersName;
		}

		public void setUsersName (string n)
		{
			usersName = n;
		}

		abstract protected bool getUsesFonts ();

		public Name getName()
		{
			return _public_name;
		}

		public String getNamedPDFObjectName()
		{
			return _public_name.getValue();
		}

		public bool getHasBeenWrittenToFile ()
		{
			return _written;
		}

		public void setWrittenToFile (bool b)                                       
		{
			_written = b;
		}

		public virtual XObject getDependendentObject ()
		{
			return null;
		}

		public virtual GenericList getPatternPDFObjects ()
		{
			return null;
		}

		public virtual GenericList getShadingPDFObjects ()
		{
			return null;
		}

		public virtual GenericList getNestedImagePDFObject ()
		{
			return null;
		}

		public void addAdditionalObject (object obj)
		{
			if (_additionalObjects == null) {
				_additionalObjects = new GenericList ();
			}
			_additionalObjects.push_back (obj); 
		}

		public GenericList getAdditionalObjects ()
		{
			return _additionalObjects;
		}

	}
}
