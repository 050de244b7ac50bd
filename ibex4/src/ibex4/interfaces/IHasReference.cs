/*
 * Lets an object resolve its reference through the rendering context; getReference returns
 * nothing, so its effect lands in the object or the context.
 */
using ibex4.formattingobjects;
using ibex4.utils;
using ibex4.renderer;
using ibex4.regions;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.logical;
using ibex4.destinations.pdf;
using ibex4.destinations;

namespace ibex4.interfaces {
    interface IHasReference {
        void getReference(RenderingContext rc);
    }
}
