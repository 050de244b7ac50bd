/*
 * An expandable array that starts out holding the PDF and TEXT names.
 */
namespace ibex4.destinations.pdf.primitives
{
using ibex4.renderer;

class ProcSet : PrimitiveArrayExpandable
{
	public ProcSet()
	{
		add(Names.PDF);
		add(Names.TEXT);
	}
}

}
