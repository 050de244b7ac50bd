/*
 * The axis an SVG length is measured along: vertical, horizontal, or the whole viewport.
 */
namespace ibex4.svg
{
    enum SvgLengthDirection
    {
        Vertical
        , Horizontal
        , Viewport
    }
}
