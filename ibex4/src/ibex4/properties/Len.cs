using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;
using ibex4.exceptions;

namespace ibex4.properties {
    /// <summary>
    /// Structure for conversions from mono units
    /// </summary>
    struct Len {
        /// <summary>
        /// A value paired with its unit, for example 12 with PT.
        /// </summary>
        public eUnits units;
        public float value;
    }
}
