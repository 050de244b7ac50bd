/*
 * Writes the stored object number as a PDF indirect reference with generation 0, followed by a
 * space.
 */
using ibex4.renderer;



namespace ibex4.destinations.pdf.primitives;

internal class NonZeroIndirectReference : Primitive {

  private int _number;
  
  public NonZeroIndirectReference(int n) : base() {
    _number = n;
  }

  public override void writeAsPDF(RenderingContext rc) {
    rc.write(_number);
    rc.write(" 0 R ");
  }

}
