/*
 * Base for properties whose value stays text. It tells the parser not to expect a numeric result.
 */
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties
{
    internal abstract class StringProperty : Property
    {
        public StringProperty(RenderingContext rc): base(rc)
        {
        }

        public StringProperty(constants.ePropertyType type, string specified): base(type,specified)
        {
        }

        /// <summary>
        /// String properties never ask for numeric parse results.
        /// </summary>
        public override bool getParseResultsShouldBeNumeric()
        {
            return false;
        }
    }
}
