/*
 * Document-level settings: base URIs for the XML and XSL inputs, a forced PDF version, font
 * identifiers outside the registry, and the page count.
 */
using ibex4.utils;
using ibex4.fonts;
using ibex4.constants;

namespace ibex4.interfaces {
    interface IFODocument {
        void setBaseURI_XML(string value);
        void setBaseURI_XSL(string value);
        int getPageCount();
        void ForcePDFVersion(string value);
        void setNonRegistryFontIdentifier(string font_family, bool bold, bool italic, bool truetype, string identifier);
    }
}
