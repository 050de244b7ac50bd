/*
 * Font contract: unique name, number get/set, base font, rendering into GenericList.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.interfaces {
  interface IFont {

    string getUniqueName();
    void setNumber(int n);
    int getNumber();
    GenericList render(RenderingContext rc);
    string getBaseFont();
  }
}
