using ibex4.collections;

namespace ibex4.logical;

/**
 * Represents all the properties associated with an object.
 */
internal class PropertyMap : GenericMap {
}
