/*
 * Reads stored XML fragments back from the intermediate-format temp file into the current XML
 * context: folio prefixes and suffixes, and index citation pieces. Each public reader ignores a
 * zero offset. Otherwise it opens the matching subset iterator at that offset, passes it to
 * readXMLFromIndexComponent, and closes it afterwards. That method advances the current flow
 * reader under a new context that uses the context's FO stack. insertFolioPrefix and
 * insertFolioSuffix find their offset through the current page sequence's header.
 */
using ibex4.intermediateformat;
using ibex4.renderer;

namespace ibex4.xml.tags {
	internal class FolioPrefixHelper {
		/// <summary>
		/// Does nothing for a zero offset, a null itr, or a missing flow reader. The current
		/// multi-flow reader is used without a check, so one must exist whenever itr is given.
		/// </summary>
		public static void readXMLFromIndexComponent(RenderingContext rc, long offset, XMLContext context, SubsetIterator itr) {
			if (offset == 0) {
				return;
			}

			IntermediateFormat tempFile = rc.getIntermediateFormat();
			if (itr != null) {
				ibex4.reading.ps.MultiFlowReader mfr = rc.getCurrentMultiFlowReader();
				ibex4.reading.ps.FlowReader reader = mfr.getReader();
				if (reader != null) {
					reader.advanceWithNewContext(rc, itr, true, context.getFOStack());
				}
			}
		}

		/// <summary>
		/// Reads an index page-citation list separator. Only the iterator type differs from the
		/// sibling readers below.
		/// </summary>
		public static void readXMLFromIndexPageCitationListSeparator(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new IndexPageCitationListSeparatorIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				// The iterator is closed only after readXMLFromIndexComponent returns.
				itr.close();
			}
		}

		/// <summary>
		/// Reads an index page-citation range separator.
		/// </summary>
		public static void readXMLFromIndexPageCitationRangeSeparator(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new IndexPageCitationRangeSeparatorIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				itr.close();
			}
		}

		/// <summary>
		/// Reads the prefix placed before index page numbers.
		/// </summary>
		public static void readXMLFromIndexPageNumberPrefix(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new IndexPageNumberPrefixIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				itr.close();
			}
		}

		/// <summary>
		/// Reads the suffix placed after index page numbers.
		/// </summary>
		public static void readXMLFromIndexPageNumberSuffix(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new IndexPageNumberSuffixIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				itr.close();
			}
		}

		/// <summary>
		/// Reads a folio prefix. It is also reached through TagWithFolioPrefixSupport.
		/// </summary>
		public static void readXMLFromFolioPrefix(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new FolioPrefixIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				itr.close();
			}
		}
		/// <summary>
		/// Reads a folio suffix.
		/// </summary>
		public static void readXMLFromFolioSuffix(RenderingContext rc, long offset, XMLContext context) {
			if (offset == 0) {
				return;
			}
			IntermediateFormat tempFile = rc.getIntermediateFormat();
			SubsetIterator itr = new FolioSuffixIterator(tempFile, offset, tempFile.getTempFileFullPath());
			if (itr != null) {
				readXMLFromIndexComponent(rc, offset, context, itr);
				itr.close();
			}
		}

		/// <summary>
		/// Inserts the folio prefix of the page sequence being processed. It is a no-op when there
		/// is no page-sequence header, no child prefix header, or the offset is zero.
		/// </summary>
		public static void insertFolioPrefix(RenderingContext rc, XMLContext context) {
			IntermediateFormatHeader psfhft = rc.getCurrentPageSequenceHeader();
			if (psfhft == null) {
				return;
			}
			IntermediateFormatHeader fpfhft = IntermediateFormat.getChildFolioPrefixHeader(psfhft);
			if (fpfhft == null) {
				return;
			}
			readXMLFromFolioPrefix(rc, fpfhft.byte_offset, context);
		}

		/// <summary>
		/// Inserts the folio suffix of the current page sequence, with the same no-op cases as
		/// insertFolioPrefix.
		/// </summary>
		public static void insertFolioSuffix(RenderingContext rc, XMLContext context) {
			IntermediateFormatHeader psfhft = rc.getCurrentPageSequenceHeader();
			if (psfhft == null) {
				return;
			}
			IntermediateFormatHeader fpfhft = IntermediateFormat.getChildFolioSuffixHeader(psfhft);
			if (fpfhft == null) {
				return;
			}
			readXMLFromFolioSuffix(rc, fpfhft.byte_offset, context);
		}
	}
}
