/*
 * Handles a page-number element. It inserts the current page sequence's folio prefix, adds and
 * pushes the page-number node, and on the end tag inserts the folio suffix.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal class PageNumberTag : TagWithFolioPrefixSupport {
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
			FolioPrefixHelper.insertFolioPrefix(rc, context);

			InlineLevelNode w = new FOPageNumber(rc);
			w.setProperties_ZOrder_Parent(attrs, context, true);
			appendInlineToCurrentTextDestination(context, w);
			context.push(w);
		}

		public override void end(RenderingContext rc, XMLContext context) {
			// The suffix is read only after the base end handling has run.
			base.end(rc, context);
			FolioPrefixHelper.insertFolioSuffix(rc, context);
		}
	}
}
