using ibex4.collections;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// select only the tspan children of a text node
	/// </summary>
	internal class ListSelectorIsTspan : ListSelector
	{
		public override bool include_in_subset(object test)
		{
			// TRefNode derives from TSpanNode, so it is kept too.
			return (test is TSpanNode);
		}
	}
}
