/*
 * Appends a block-level child node after the parent's existing children.
 */
using ibex4.formattingobjects;

namespace ibex4.interfaces {
	interface IPushbackBlockChild {
		void push_back(BlockLevelNode node);
	}
}
