/*
 * A base class giving each space resolver instance its own three GenericList pools, created empty
 * and open to subclasses.
 */
using ibex4.collections;

namespace ibex4.utils.spaceresolvers
{
	/// <summary>Summary description for AbstractSpaceresolver.</summary>
	internal class AbstractSpaceResolver
	{
		protected GenericList _pool = new GenericList();
		protected GenericList _poolWithMaxPrecedence = new GenericList();
		protected GenericList _poolWithHighestOptimum = new GenericList();
	}
}
