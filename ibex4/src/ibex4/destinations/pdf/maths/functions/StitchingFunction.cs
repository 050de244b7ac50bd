/*
 * Builds the dictionary of a PDF type 3 stitching function, which joins several sub-functions over
 * subintervals of one domain. The constructor only stores the lists. addEntries writes the type,
 * domain, range, sub-function references, encode and bounds in that order, and works out the
 * bounds when none were given.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using System.Diagnostics;


namespace ibex4.destinations.pdf.maths.functions
{
    internal class StitchingFunction : EncodingFunction
    {
        /// <summary>
        /// Split points between adjacent sub-functions; it may hold percentages, which addEntries
        /// rescales in place.
        /// </summary>
        protected GenericList _bounds;


        public StitchingFunction(GenericList domain, GenericList range, GenericList functions, GenericList bounds, GenericList encodes)
        {
            // Debug.Assert is left out of release builds, so addEntries still checks functions and
            // bounds for null.
            Debug.Assert(functions != null);
            Debug.Assert(bounds != null);
            Debug.Assert(encodes != null);
            _functions = functions;
            _bounds = bounds;
            _encode = encodes;
            _domain = domain;
            _range = range;
        }

        protected override void addEntries(RenderingContext rc)
        {
            this.addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(3));
            this.appendDomain();
            this.appendRange();

            if (_functions != null)
            {
                PrimitiveArrayExpandable pa = new PrimitiveArrayExpandable();
                foreach (PDFObject o in _functions)
                {
                    // Each sub-function is added through an IndirectReference rather than inline.
                    pa.add(new IndirectReference(o));
                }

                this.addEntry(Names.FUNCTIONS, pa);
            }

            this.appendEncode();

            if (_bounds != null)
            {
                for (int i = 0; i < _bounds.size(); i++)
                {
                    object o = _bounds.getAt(i);
                    if (o is float)
                    {
                        float bound = (float)o;
                        // A float above 1 is taken as a percentage: 40 becomes 0.4 and is stored
                        // back into the list. Entries that are not floats pass unchanged.
                        if (bound > 1)
                        {
                            bound /= 100f;
                            _bounds.setAt(i, bound);
                        }
                    }
                }

                this.appendArray(Names.BOUNDS, _bounds);
            }
            else
            {
                // Not specified so ensure even distribution
                if (_functions != null && _functions.size() > 0)
                {
                    float numF = _functions.size();
                    // The array has one bound fewer than there are functions, spaced evenly
                    // between 0 and 1: three functions give 1/3 and 2/3, and one function gives an
                    // empty array.
                    float[] newB = new float[(int)numF - 1];
                    for (int i = 0; i < numF - 1; i++)
                        newB[i] = (i + 1) / numF;

                    this.addEntry(Names.BOUNDS, new PrimitiveArrayOfFloats(newB));
                }
            }
        }
    }
}
