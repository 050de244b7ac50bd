/*
 * Pairs a name with four integer codes; constructor arguments come in std, roman, ansi, pdf order.
 */
namespace ibex4.fonts {
	internal class Pair {
		public string name;
		public int romanCode;
		public int winAnsiCode;
		public int stdCode;
		public int pdfCode;
		public Pair(string astring, int astd, int aroman, int aansi, int apdf) {
			name = astring;
			romanCode = aroman;
			winAnsiCode = aansi;
			stdCode = astd;
			pdfCode = apdf;
		}
	}
}
