/*
 * Groups named PDF objects by resource class name and later writes them into a resources
 * dictionary. add appends to the list for a class, creating that list on first use and keeping
 * duplicates. updateDictionary adds one sub-dictionary per non-empty class, mapping each object's
 * name to an indirect reference.
 */
using System.Collections;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using xslfo.collections;

namespace xslfo.utils
{
	class ResourceUsage
	{
		public void add(string resourceClass, ANamedPDFObject pdfobject)
		{
			GenericList objs_of_this_class = (GenericList) _resources.getObject(resourceClass);

			if(objs_of_this_class==null)
			{
				objs_of_this_class = new GenericList();
				_resources.Add(resourceClass, objs_of_this_class);
			}

			objs_of_this_class.Add(pdfobject);
		}

		public void updateDictionary(ResourcesDictionary rd)
		{
			if (rd == null || _resources == null)
			{
				return;
			}

			foreach (DictionaryEntry de in _resources)
			{
				string classname =(string)  de.Key;

				GenericList objs_of_this_class = (GenericList) de.Value;

				if(objs_of_this_class!=null && objs_of_this_class.size()>0)
				{
					PrimitiveDictionary pd = new PrimitiveDictionary();

					foreach (ANamedPDFObject anamedobj in objs_of_this_class)
					{
						// The double cast requires every added object to also be a PDFObject, or
						// it throws InvalidCastException.
						pd.addEntry(new Name(anamedobj.getName()), new IndirectReference((PDFObject)(object)anamedobj));
					}

					rd.addEntry(new Name(classname), pd);
				}				
			}
		}

		GenericMap _resources = new GenericMap();		
	}

}
