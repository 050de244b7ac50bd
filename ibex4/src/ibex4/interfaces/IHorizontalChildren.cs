/*
 * Returns the children that are arranged horizontally, as a GenericList.
 */
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.interfaces {
	interface IHorizontalChildren {
		GenericList getHorizontalChildren();
	}
}
