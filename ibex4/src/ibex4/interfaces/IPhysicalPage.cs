/*
 * A page that exposes its rendering context and both its logical and physical page numbers.
 */
namespace ibex4.interfaces {
    interface IPhysicalPage {
        ibex4.renderer.RenderingContext getRC();
        int getPageNumberLogical();
        int getPageNumberPhysical();
    }
}
