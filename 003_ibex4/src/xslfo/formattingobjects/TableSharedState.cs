using Compatibility.Java.Lang;
using xslfo.collections;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Table state that holds the markers carried over from earlier pages.
	/// </summary>
	internal class TableSharedState
	{
		public GenericList markersOnPriorPages;

		public TableSharedState()
		{
		}
	}
}
