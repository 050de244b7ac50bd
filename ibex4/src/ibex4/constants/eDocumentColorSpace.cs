/*
 * The document-wide colour model, RGB or CMYK, with DUNNO as zero and so the default.
 */
namespace ibex4.constants 
{
	enum eDocumentColorSpace { DUNNO = 0, RGB = 1, CMYK = 2 }
}
