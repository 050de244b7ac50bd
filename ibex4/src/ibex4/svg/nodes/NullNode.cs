/*
 * A node kind named "null" that keeps every base default behaviour.
 */
using ibex4.collections;
using ibex4.svg.properties;
using ibex4.utils.helpers;


namespace ibex4.svg.nodes {
    internal class NullNode : Node {
        public override string getTypeName() {
            return "null";
        }
    }
}
