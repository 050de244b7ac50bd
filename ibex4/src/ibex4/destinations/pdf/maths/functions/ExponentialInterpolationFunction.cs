/*
 * Describes a PDF type 2 exponential interpolation function with end values C0 and C1 and exponent
 * N, all given to the constructor and written as dictionary entries.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.functions
{
    /// <summary>
    /// Exponential interpolation PDF function.
    /// </summary>
    internal class ExponentialInterpolationFunction : AbstractFunction
    {
        protected float[] _cZero;
        protected float[] _cOne;
        protected double _interpolationExponentN = 1;

        public ExponentialInterpolationFunction(GenericList domain, GenericList range, float[] CZero, float[] COne, double interpolationExponentN)
        {
            _cZero = CZero;
            _cOne = COne;
            _interpolationExponentN = interpolationExponentN;
            _domain = domain;
            _range = range;
        }

        /// <summary>
        /// Writes FunctionType 2, the Domain (defaulting to [0 1]), the Range only when set, then
        /// C0, C1 and N exactly as the constructor received them.
        /// </summary>
        protected override void addEntries(RenderingContext rc)
        {
            addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(2));
            appendDomain();
            appendRange();
            appendArray(Names.C0, _cZero);
            appendArray(Names.C1, _cOne);
            addEntry(Names.N, new PrimitiveFloat(_interpolationExponentN));
        }
    }
}
