/*
 * Pairs a marker with the first and last flags given when it is recorded.
 */
using ibex4.formattingobjects;

namespace ibex4.renderer
{
	internal class MarkerInfo
	{
		public bool is_first;
		public bool is_last;
		public FOMarker marker;
		public MarkerInfo(FOMarker amarker, bool first, bool last)
		{
			is_first = first;
			is_last = last;
			marker = amarker;
		}
	}
}
