/*
 * Adapts an FOListBlock to SolutionHelperAdaptor by forwarding emptiness, first-child access,
 * removal and indexed access to the wrapped block. New heads are fresh FOListBlock objects.
 * addChildElementToHeadElement adds only an FOListItem to an FOListBlock head and silently ignores
 * any other pair. The class-specific solution is a ListBlockSplittingSolution over the wrapped
 * block.
 */
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	class SolutionHelperAdaptor_FOListBlock : SolutionHelperAdaptor
	{
		FOListBlock _list_block;
		public SolutionHelperAdaptor_FOListBlock(FOListBlock block) : base(block)
		{
			this._list_block = block;
		}
		public override void preprocess()
		{
		}
		public override bool empty()
		{
			return _list_block.empty();
		}
		public override ObjectWithAttributes first()
		{
			if ((_list_block == null) || _list_block.empty()) return null;
			return _list_block.first();
		}
		public override ObjectWithAttributes remove_first()
		{
			if ( _list_block == null || _list_block.empty()) return null;
			return (ObjectWithAttributes)_list_block.remove_first();
		}
		public override int getChildElementsSize()
		{
			return _list_block.getCountOfChildren();
		}
		public override ObjectWithAttributes getChildElementAt(int index)
		{
			ObjectWithAttributes kid = _list_block.getAt(index);
			return kid;
		}
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOListBlock(rc);
		}
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if (head is FOListBlock == false) return;
			if (child is FOListItem == false) return;
			FOListBlock lb = (FOListBlock)head;
			lb.add((FOListItem)child);
		}
		public override Solution getClassSpecificSolution()
		{
			return new ListBlockSplittingSolution(this._list_block);
		}
	}
}
