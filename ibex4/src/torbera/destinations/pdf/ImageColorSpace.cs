/*
 * Declares an empty dictionary-with-stream type for image colour spaces; its constructor passes
 * zero to the base.
 */
namespace torbera.destinations.pdf {
	/// <remarks>
	/// Reference: http://partners.adobe.com/asn/acrobat/docs/devnote.pdf
	///			  http://partners.adobe.com/asn/tech/pdf/golddev.jsp
	/// </remarks>
	internal class ImageColorSpace : PDFDictionaryWithStream {
		public ImageColorSpace() : base(0) {
		}
	}
}
