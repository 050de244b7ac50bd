using ibex4.formattingobjects;

namespace ibex4.collections
{
	/// <summary>
	/// Shared selectors. They hold no state, so one instance serves every caller.
	/// </summary>
	internal abstract class Selectors
	{
		public static readonly ListSelector selector_excl_abs_pos_block_containers = new ExcludeAbsolutelyPositionedBlockContainers();

		/// <summary>
		/// Keeps everything except block-containers that are absolutely positioned, which are
		/// out of the flow.
		/// </summary>
		private class ExcludeAbsolutelyPositionedBlockContainers : ListSelector
		{
			public override bool include_in_subset(object test)
			{
				FOBlockContainer container = test as FOBlockContainer;
				return (container == null || !container.getIsAbsolutelyPositioned());
			}
		}
	}
}
