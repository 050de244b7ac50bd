/*
 * Handles the start of a page-number-citation element in the same way as the -last variant. It
 * adds the referenced page sequence's folio prefix, then the citation node, then that sequence's
 * folio suffix, and pushes the node onto the context.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal class PageNumberCitationTag : TagWithFolioPrefixSupport {
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
			InlineLevelNode w = new FOPageNumberCitation(rc);
			w.setProperties_ZOrder_Parent(attrs, context, true);
			// Only a warning is logged when property 219 is absent; the code carries on and reads
			// it.
			if (!w.getHasProperty(219)) {
				Logger.getLogger().warning("a page-number-citation does not have a ref-id attribute");

			}
			string refid = w.get(219).getSpecifiedWithUnits();

			IntermediateFormat ift = rc.getIntermediateFormat();

			// The lookup is by reference, so the folio text belongs to the sequence being cited. A
			// null header skips both the prefix and the suffix.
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
					// The suffix is read in start, before the node is pushed.
					this.readXMLFromFolioSuffix(rc, folios_suffix.byte_offset, context);
				}
			}

			context.push(w);
		}
	}
}
