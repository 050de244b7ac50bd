/*
 * Builds a PDF type 0 (sampled) function dictionary from lists given to the constructor, then
 * emits it with its sample data stream. The constructor only stores its arguments. addEntries
 * writes the entries when the object is rendered. It skips Size, Encode, Decode and Filter when
 * their lists are null, and omits Order unless it is 1 or 3.
 */
using System;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using System.Text;
using ibex4.renderer;
namespace ibex4.destinations.pdf.maths.functions
{
    internal class SampledFunction : EncodingFunction
    {
        protected GenericList _size;
        protected GenericList _decode;
        protected GenericList _filter;
        /// <summary>
        /// Written unconditionally as BitsPerSample, so the value given to the constructor always
        /// appears in the dictionary.
        /// </summary>
        protected int _bitsPerSample = 1;
        protected int _order = 1;

        public SampledFunction(GenericList domain, GenericList range, GenericList size, int bitsPerSample,
                int order, GenericList encodes, GenericList decodes,
                StringBuilder functionDataStream, GenericList filter)
        {
            _size = size;
            _bitsPerSample = bitsPerSample;
            _order = order;
            _encode = encodes;
            _decode = decodes;
            _functionDataStream = functionDataStream;
            _filter = filter;
            this._domain = domain;
            this._range = range;
        }

        protected override void addEntries(RenderingContext rc)
        {
            addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(0));

            appendDomain();
            if (_size != null)
                appendArray(Names.SIZE, _size);

            if (_encode != null)
                appendEncode();

            addEntry(Names.BITS_PER_SAMPLE, new PrimitiveInteger(_bitsPerSample));

            // Any other order, such as 0 or 2, leaves the key out entirely.
            if (_order == 1 || _order == 3)
                addEntry(Names.ORDER, new PrimitiveInteger(_order));

            appendRange();

            if (_decode != null)
                appendArray(Names.DECODE, _decode);
            //ADD Filter
            if (_filter != null)
            {
                int size = _filter.size();
                // One filter is written as a bare name. Two or more become an array of names, and
                // an empty list falls to the else branch and writes an empty array.
                if (size == 1)
                {
                    string interp = (String)_filter.first();
                    addEntry(Names.FILTER, new Name(interp));
                }
                else
                {
                    PrimitiveArrayExpandable pa = new PrimitiveArrayExpandable();
                    foreach(string filter in _filter)
                    {
                        pa.add(new Name(filter));
                    }
                    addEntry(Names.FILTER, pa);
                }
            }

            // Stream and Length go last, after every dictionary entry has been added.
            appendStreamAndLength(rc);
        }
    }
}
