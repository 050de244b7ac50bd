using ibex4.collections;
using ibex4.properties;

namespace ibex4.logical;

/**
 * Represents all the properties associated with an object.
 */
internal class PropertyMap : GenericMap {
	public PropertyMap() : base() { }

	/// <summary>
	/// A copy holding the same property objects.
	/// </summary>
	public PropertyMap(PropertyMap other) : base(other) { }

	/// <summary>
	/// The property with the given id, or null. Setting null removes it.
	/// </summary>
	public Property this[int id] {
		get { return (Property)base[id]; }
		set {
			if (value == null) {
				base.Remove(id);
			}
			else {
				base[id] = value;
			}
		}
	}
}
