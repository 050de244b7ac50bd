/*
 * Block-level placeholder marked ITreatAsWrapper, with no behaviour beyond FOBlock.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.formattingobjects 
{
	/// <summary>
  /// Summary description for FOWrapper_Placeholder_BlockLevel.
	/// </summary>
	class FOWrapper_Placeholder_BlockLevel : FOBlock, ITreatAsWrapper
	{
		public FOWrapper_Placeholder_BlockLevel(RenderingContext rc)
			: base(rc)
		{
		}


	/// <summary>
	/// Keeps the type when copies of this node are made.
	/// </summary>
	public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOWrapper_Placeholder_BlockLevel(rc);
		}
	}
}
