/*
 * Writes a primitive as its own numbered PDF object: it opens the object, writes the primitive if
 * there is one, then adds a line break and closes the object.
 */
namespace ibex4.destinations.pdf.primitives
{
using ibex4.renderer;

class PrimitiveWrapper : PDFObject
{
	private Primitive _primitive;

	public PrimitiveWrapper(Primitive p) : base(0)
	{
		_primitive = p;
	}

	public override void writeAsPDF(RenderingContext rc)
	{
		rc.openObject(this.getNumber());
		
		if (_primitive != null)
		{
			_primitive.writeAsPDF(rc);
		}

		rc.cr();
		rc.closeObject();
	}
}

}
