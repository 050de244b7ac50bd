/*
 * Namespace URIs for formatting objects, the program's own extension elements, SVG, Dublin Core,
 * PDF, RDF, XMP and the PDF/A schema, property, type and field vocabularies. The fields are static
 * but neither const nor readonly, so they are read at run time. Exact comparison counts every
 * character, including the trailing '/' of DC and the trailing '#' of RDF.
 */
using ibex4.constants;
using ibex4.logging;

namespace ibex4.constants {
   internal class Namespaces {
      public static string FO               =   "http://www.w3.org/1999/XSL/Format";
      public static string IBEX             =   "http://www.torbera.com/2003/ibex/Format";
      public static string SVG              =   "http://www.w3.org/2000/svg";
      public static string DC               =   "http://purl.org/dc/elements/1.1/";
      public static string PDF              =   "http://ns.adobe.com/pdf/1.3/";
      public static string RDF              =   "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
      public static string XMP              =   "http://ns.adobe.com/xap/1.0/";
      public static string PDFASCHEMA       =   "http://www.aiim.org/pdfa/ns/schema";
      public static string PDFAPROPERTY     =   "http://www.aiim.org/pdfa/ns/property";
      public static string PDFATYPE         =   "http://www.aiim.org/pdfa/ns/type";
      public static string PDFAFIELD        =   "http://www.aiim.org/pdfa/ns/field";
   }
}
