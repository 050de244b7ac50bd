/*
 * Holds three lists that start empty, for use by space resolver subclasses.
 */
using xslfo.collections;

namespace xslfo.utils.spaceresolvers
{
	class AbstractSpaceResolver
	{
		protected GenericList _pool=new GenericList();
		protected GenericList _poolWithMaxPrecedence=new GenericList();
		protected GenericList _poolWithHighestOptimum=new GenericList();
	}
}
