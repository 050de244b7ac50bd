using ibex4.renderer;
using ibex4.logical;
using ibex4.layout;
using ibex4.collections;
using ibex4.regions;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Provisional for now - currently only going to be used for FOBlock and FOTableCell.
	/// If there is no need for any methods outside of the main driver the method
	/// will be moved in here and the driver will be all that is left of SolutionHelper.
	/// The purpose of this is to allow ultimately for all the object type specific code
	/// to be in subclasses of this one and allow it to be replaced when objects have specific
	/// behaviour and to reduce the bulk of the main algorithm code.
	/// </summary>
	internal abstract class SolutionHelperAdaptor_BlockWithBlockLevelChildren : SolutionHelperAdaptor
	{
		BlockWithBlockLevelChildren _block_w_block_level_children;

		public SolutionHelperAdaptor_BlockWithBlockLevelChildren(BlockWithBlockLevelChildren cell)
			: base(cell) 
		{
			_block_w_block_level_children = cell;
		}

		/// <summary>
		/// Child count and access go straight to the wrapped block, so indices follow the block's
		/// current child list.
		/// </summary>
		public override int getChildElementsSize()
		{
			return _block_w_block_level_children.getCountOfChildren();
		}

		public override ObjectWithAttributes getChildElementAt(int index)
		{
			return _block_w_block_level_children.getAt(index);
		}

		public override bool empty()
		{
			return _block_w_block_level_children.empty();
		}

		public override ObjectWithAttributes first()
		{
			// Returns null on empty instead of asking an empty list for its first item.
			if (_block_w_block_level_children.empty()) return null;
			return _block_w_block_level_children.first();
		}

		public override ObjectWithAttributes remove_first()
		{
			// Returns null when empty, so callers can take children off until null comes back.
			if (_block_w_block_level_children == null||_block_w_block_level_children.empty())
			{ 
				return null;
			}
			return ((ObjectWithAttributes) _block_w_block_level_children.remove_first());
		}

		public override bool getTypeCannotBeSplit(ObjectWithAttributes obj) 
		{
			// Floats are always moved whole, never split.
			if (obj is FOFloatBase)
			{
				return true;
			}
			return false;
		}
	}
}
