/*
 * Hands out the writer that turns this object into PDF output.
 */
namespace ibex4.interfaces {
	interface IPDFWritable {
        IPDFWriter getWriter();
	}
}
