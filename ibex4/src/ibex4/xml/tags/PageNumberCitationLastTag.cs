/*
 * Handles the start of a page-number-citation-last element. It builds the citation node from the
 * attributes and finds the page-sequence header for the cited reference. The folio prefix from
 * that header goes before the node in the current text destination and the folio suffix goes after
 * it. The node is then pushed onto the context.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal class PageNumberCitationLastTag : TagWithFolioPrefixSupport {
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
			InlineLevelNode w = new FOPageNumberCitationLast(rc);
			w.setProperties_ZOrder_Parent(attrs, context, true);
			// A missing property 219 only logs a warning, and the value is still read on the next
			// line.
			if (!w.getHasProperty(219)) {
				Logger.getLogger().warning("a page-number-citation-last does not have a ref-id attribute");
			}
			string refid = w.get(219).getSpecifiedWithUnits();

			IntermediateFormat ift = rc.getIntermediateFormat();

			// The prefix and suffix come from the referenced page sequence, not the current one.
			// When no sequence is found, both are left out.
			IntermediateFormatHeader psreferred = ift.getPageSequenceHeaderForRefId(refid);
			if (psreferred != null) {
				IntermediateFormatHeader folios_prefix = IntermediateFormat.getChildFolioPrefixHeader(psreferred);
				if (folios_prefix != null) {
					this.readXMLFromFolioPrefix(rc, folios_prefix.byte_offset, context);
				}
			}

			appendInlineToCurrentTextDestination(context, w);

			if (psreferred != null) {
				IntermediateFormatHeader folios_suffix = IntermediateFormat.getChildFolioSuffixHeader(psreferred);
				if (folios_suffix != null) {
					// The suffix is read before w is pushed, whereas PageNumberTag inserts its
					// suffix in end.
					this.readXMLFromFolioSuffix(rc, folios_suffix.byte_offset, context);
				}
			}

			context.push(w);
		}
	}
}
