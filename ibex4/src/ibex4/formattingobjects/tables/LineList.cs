using ibex4.collections;
using ibex4.logical;

namespace ibex4.formattingobjects.tables
{
	/// <summary>
	/// Adds no members; all list behaviour comes from GenericList.
	/// </summary>
	internal class LineList : GenericList
	{
		/// <summary>
		/// Used for cloning
		/// </summary>
		public LineList()
		{}
	}
		
}
