/*
 * Read-only list contract: emptiness, size, indexed object access, first element.
 */
namespace ibex4.collections {
  interface GenericListRO {
    bool empty();
    int size();
    object getAt(int key);

		object first();
	}
}
