/*
 * SVG transform kinds, from matrix through to the skews, with Unknown as the zero default.
 */
namespace ibex4.svg
{
    enum SvgTransformType
    {
        Unknown, 
        Matrix, 
        Translate, 
        Scale, 
        Rotate, 
        SkewX, 
        SkewY
    }
}
