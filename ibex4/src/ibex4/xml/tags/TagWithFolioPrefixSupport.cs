/*
 * Base for tags that insert folio prefixes or suffixes. Both helpers forward to FolioPrefixHelper,
 * which ignores a zero offset.
 */
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal abstract class TagWithFolioPrefixSupport : Tag {
		protected void readXMLFromFolioPrefix(RenderingContext rc, long offset, XMLContext context) {
			FolioPrefixHelper.readXMLFromFolioPrefix(rc, offset, context);
		}

		protected void readXMLFromFolioSuffix(RenderingContext rc, long offset, XMLContext context) {
			FolioPrefixHelper.readXMLFromFolioSuffix(rc, offset, context);
		}
	}
}
