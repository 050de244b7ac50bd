/*
 * Adds the Encode array for function types that need one, building a default when none was set.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.functions
{
    /***
     * common behaviour - for sampled and functional function types 0 and 2
     ***/
    abstract internal class EncodingFunction : AbstractFunction
    {
        protected GenericList _encode;
        protected GenericList _functions;

        /// <summary>
        /// With no explicit Encode, writes one 0 1 pair per entry in _functions; three entries give
        /// [0 1 0 1 0 1].
        /// </summary>
        protected void appendEncode()
        {
            if (_encode != null)
            {
                appendArray(Names.ENCODE, _encode);
            }
            else
            {
                int list_size = _functions.size();
                float[] encode = new float[list_size * 2];
                int count = 0;
                for (int x = 0; x < list_size; x++)
                {
                    encode[count++] = 0;
                    encode[count++] = 1;
                }
                appendArray(Names.ENCODE, encode);
            }
        }
    }
}
