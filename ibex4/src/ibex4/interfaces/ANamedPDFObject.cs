/*
 * An object that exposes the name under which it is known as a PDF object.
 */
using ibex4.renderer;
using ibex4.destinations.pdf;
using ibex4.destinations;
using ibex4.formattingobjects;

namespace ibex4.interfaces {
    interface ANamedPDFObject {
        string getNamedPDFObjectName();   
    }
}
