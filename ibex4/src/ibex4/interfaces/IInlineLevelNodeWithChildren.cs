/*
 * An inline node that exposes its children through the non-generic IReadOnlyList of this
 * namespace, not the framework's generic one.
 */
using System.Collections.Generic;

namespace ibex4.interfaces {
	interface IInlineLevelNodeWithChildren {
		IReadOnlyList getChildren();
	}
}
