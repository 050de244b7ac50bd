/*
 * Inline-level anchor for a float: zero width and height, no text object, and a writer that
 * outputs nothing. Layout calls addAssociatedFloatToContainingNRA to register the float with the
 * reference area on top of the area stack, and the placed flag records whether that float has been
 * positioned.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for FOFloatAnchor_InlineLevel.
	/// </summary>
	class FOFloatAnchor_InlineLevel : PCDATA_ZeroWidthElement, IFloatAnchor, IPDFWritable, AZeroHeightElement
	{
		FOFloatBase _float;
		bool _isPlaced;

		public FOFloatAnchor_InlineLevel(RenderingContext rc)
			: base(rc)
		{
		}

		public FOFloatBase getFloat()
		{
			return this._float;
		}

		/// <summary>
		/// Overrides the inherited whitespace answer so the anchor is not handled as a space.
		/// </summary>
		public override bool getIsWhitespace()
		{
			return false;
		}

		public bool getIsPlaced()
		{
			return this._isPlaced;
		}

		public void setIsPlaced(bool placed)
		{
			this._isPlaced = placed;
		}

		public override bool getAllowsText()
		{
			return false;
		}

		public override bool getShouldCreateTextObject(RenderingContext rc)
		{
			return false;
		}

		public override bool getCanContainInlineLevelChildren()
		{
			return true;
		}

		public void setFloat(FOFloatBase flot)
		{
			this._float = flot;
		}

		/// <summary>
		/// Both the allocated and the content width are set to zero, so the anchor takes no room on
		/// the line.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			allocation_inline_progression_dimension = content_inline_progression_dimension = 0;
		}

		/// <summary>
		/// Returns false when there is no reference area on the stack or no float is set; otherwise
		/// returns whatever the reference area reports.
		/// </summary>
		public override bool addAssociatedFloatToContainingNRA(AreaStack stack)
		{
			ObjectWithAttributes nra = stack.getReferenceArea();
			if((null != nra) && (null != this._float))
			{
				bool added = nra.addFloatToReferenceArea(this._float);
				return added;
			}
			return false;
		}

		// overrides PCDATA_ZeroWidthElement
		public override IPDFWriter getWriter()
		{
			return NullWriter.getInstance();
		}
	}
}
