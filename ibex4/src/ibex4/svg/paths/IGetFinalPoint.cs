/*
 * A path element that reports its final point as an SvgPoint.
 */
using ibex4.collections;
using ibex4.renderer;


namespace ibex4.svg.paths {
    interface IGetFinalPoint {
        SvgPoint getFinalPoint();
    }
}
