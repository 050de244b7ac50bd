/*
 * An IPDFWriter implementation whose write ignores every argument and returns without doing
 * anything.
 */
namespace ibex4.interfaces
{
	class NoWriter : IPDFWriter
	{
		public void write(ibex4.destinations.WriterAdapter adapter, ibex4.collections.AreaStack stack, ibex4.collections.TransformationStack tstack, object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
		}
	}
}
