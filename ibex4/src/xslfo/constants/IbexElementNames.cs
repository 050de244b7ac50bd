using System;
namespace xslfo.constants
{
	/// <summary>
	/// Names of the Ibex extension elements, each kept in the "ibex:" prefix form so they can be
	/// compared directly with qualified element names read from the document.
	/// </summary>
	internal class IbexElementNames
	{
		
		/// To indicate the minimum version of Ibex that is required to correctly
		/// interpret the contents of a document.
		public const String VERSION="ibex:version";

		/// For use within page masters and areas, for custom processing.
		public const String CUSTOM="ibex:custom";

		/// For password protection of PDF.
		public const String SECURITY="ibex:security";

		/// To change the properties passed to the PDF file listener.
		public const String PROPERTIES="ibex:properties";

		/// To create structure, bookmarks and links in a PDF document, when accessed by listener
		/// or plugin.
		public const String BOOKMARK="ibex:bookmark";
	
		/// <summary>
		/// Element name for the mask extension; the shown code gives no further detail of its use.
		/// </summary>
		public const String MASK="ibex:mask";

		/// To label bookmarks when the default label (content-text) is not suitable.
		public const String BOOKMARK_LABEL="ibex:bookmark-label";

		/// To indicate base URL to resolve relative URIs within the document from all sources.
		public const String DOCUMENT_BASE_URL="ibex:document-base-url";
	
		/// To add PDF/x data to print ready documents.
		public const String PDFX="ibex:pdfx";
		
		/// To indicate the execution of custom counters.
		public const String CUSTOM_COUNTER="ibex:custom-counter";
		
		/// For indicating the counter limit on screen
		public const String CUSTOM_COUNTER_MAX="ibex:custom-counter-max";
	}
}
