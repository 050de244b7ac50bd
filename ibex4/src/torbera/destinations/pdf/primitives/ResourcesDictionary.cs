/*
 * PDF resources dictionary that owns one ProcSet, created with it and returned by getProcSet.
 */
namespace torbera.destinations.pdf.primitives
{
	class ResourcesDictionary : PrimitiveDictionary
	{
		public ProcSet getProcSet()
		{
			return _procset;
		}


		ProcSet _procset = new ProcSet();
	}

}
