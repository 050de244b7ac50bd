/*
 * Adds the fonts an object uses into a map the caller supplies, using the rendering context.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;

namespace ibex4.interfaces {
    interface IEnumerateUsedFonts {
        void getFonts(RenderingContext rc, GenericMap putHere);

    }
}
