/*
 * Block-level marker for a float's position in the flow. It stores the float and a placed flag for
 * IFloatAnchor, and refuses text, inline children and block children.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for FOFloatAnchor_BlockLevel.
	/// </summary>
	class FOFloatAnchor_BlockLevel : FOBlock, IFloatAnchor
	{
		FOFloatBase _float;
		bool _isPlaced;

		public FOFloatAnchor_BlockLevel(RenderingContext rc)
			: base(rc)
		{
		}

		/// <summary>
		/// Copies made while splitting remain anchors, though the float and placed flag are not
		/// carried over here.
		/// </summary>
		public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFloatAnchor_BlockLevel(rc);
		}

		// implements IFloatAnchor
		public bool getIsPlaced()
		{
			return this._isPlaced;
		}

		// implements IFloatAnchor
		public void setIsPlaced(bool placed)
		{
			this._isPlaced = placed;
		}

		// implements IFloatAnchor
		public void setFloat(FOFloatBase flot)
		{
			this._float = flot;
		}

		// implements IFloatAnchor
		public FOFloatBase getFloat()
		{
			return this._float;
		}

		/// <summary>
		/// All three content checks return false, so nothing can be placed inside the anchor.
		/// </summary>
		public override bool getAllowsText()
		{
			return false;
		}

		public override bool getCanContainInlineLevelChildren()
		{
			return false;
		}

		public override bool getCanContainBlockLevelChildren()
		{
			return false;
		}

	}
}
