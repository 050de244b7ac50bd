/*
 * Builds the node tree for a footnote separator's static content from the header's byte offset. If
 * the reader yields no root, it logs and returns null.
 */
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.reading.ps;
using ibex4.renderer;

namespace ibex4.intermediateformat {
	abstract class XMLReplayHeader {
		public static AbstractFlowOrStaticContent getNodesFromFootnoteSeparatorStaticContent(RenderingContext rc, IntermediateFormatHeader header) {

			StaticContentReader reader = new StaticContentReader(rc, header);
			AbstractFlowOrStaticContent root = reader.initialise(null);
			if (root == null) {
				Logger.getLogger().info("failed to read static-content(xsl-footnote-separator) from byte offset " + header.byte_offset);
				return root;
			}
			// int.MaxValue serves as an effectively unbounded limit for this single advance.
			reader.advance(rc, int.MaxValue);
			return root;
		}
	}
}
