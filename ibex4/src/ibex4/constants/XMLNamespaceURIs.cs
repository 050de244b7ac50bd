/*
 * Holds XML namespace URI strings as static public fields, so other code can refer to the
 * formatting, SVG, metadata and PDF/A schema vocabularies through one named field each.
 */
namespace ibex4.constants
{
	internal class XMLNamespaceURIs
	{
		/// <summary>
		/// Every field is static, so instances carry no state and this constructor does nothing.
		/// </summary>
		public XMLNamespaceURIs()
		{
		}

		static public string FO =  "http://www.w3.org/1999/XSL/Format";
		static public string IBEX =  "http://www.torbera.com/2003/ibex/Format";
		static public string SVG =  "http://www.w3.org/2000/svg";
		static public string DC =  "http://purl.org/dc/elements/1.1/";
		static public string PDF =  "http://ns.adobe.com/pdf/1.3/";
		static public string RDF =  "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
		static public string XMP =  "http://ns.adobe.com/xap/1.0/";
		static public string PDFASCHEMA =  "http://www.aiim.org/pdfa/ns/schema";
		static public string PDFAPROPERTY =  "http://www.aiim.org/pdfa/ns/property";
		static public string PDFATYPE =  "http://www.aiim.org/pdfa/ns/type";
		static public string PDFAFIELD =  "http://www.aiim.org/pdfa/ns/field";
	}
}
