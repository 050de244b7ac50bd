using ibex4.collections;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters {
	/// <summary> Stores the text chunks in SVG.</summary>
	class TextChunk {
		public GenericList texts = new GenericList();
	}
}
