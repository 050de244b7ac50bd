/*
 * Lets a container receive block-level child nodes one at a time through add.
 */
namespace ibex4.interfaces {
    interface IContainBlocks {
        void add(ibex4.formattingobjects.BlockLevelNode block);
    }
}
