/*
 * Repositions the children of a composite block according to the block's display-align string and
 * its reference orientation. alignThisElement picks a case from traits_orientation and the string.
 * Each case computes one shift from a child's edge against an edge of the parent or of the block's
 * content area. When that shift is positive, it adds the shift, or half of it for center, to every
 * child through offsetObject and offsetChildren. Zero or negative shifts, and strings a case does
 * not list, leave the children where they are.
 */
using System;
using torbera.constants;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.renderer;

namespace xslfo.utils
{
	class HorizontalAlignmentHelperForCompositeBlock {

	private const short PR_DISPLAY_ALIGN = 116;

	public void align(RenderingContext rc, FOCompositeBlock comp)
	{
		bool blockProgressionDimensionIsFullLineHeight = true;
		if (blockProgressionDimensionIsFullLineHeight)
		{
			return;
		}

		// The display-align value is read as a string from the block itself. A block without a
		// parent is left untouched, because the zero-orientation case measures against the
		// parent's inline width.
		String displayAlign = comp.@get(PR_DISPLAY_ALIGN).getString(comp);
		ObjectWithAttributes parent = comp.getParent();
		if (parent != null)
		{
			alignThisElement(displayAlign, rc, comp, parent);
		}
	}

	private void alignThisElement(String align, RenderingContext rc, FOCompositeBlock comp, ObjectWithAttributes parent)
	{
		GenericList blocks = comp.getChildren();
		// A null or empty child list returns without any change.
		if (blocks != null && blocks.size() > 0)
		{
			switch (comp.traits_orientation)
			{
			case eReferenceOrientation.zero:
			// Orientations not listed here are handled the same way as zero.
			default:
			{
				int parentWidth = parent.area_inlineProgressionDimension;
				// The free space is the parent's inline width minus the block's. For example, a
				// parent of 10000 and a block of 6000 give 4000, which moves every child 4000
				// right for right or end and 2000 for center. Integer division turns an odd 4001
				// into 2000.
				int shiftAmount = parentWidth - comp.area_inlineProgressionDimension;
				if ("right".Equals(align) || "end".Equals(align))
				{
					if (shiftAmount > 0)
					{
						foreach (ObjectWithAttributes child in comp.getChildren())
						{
							child.offsetObject(shiftAmount, 0);
							child.offsetChildren(shiftAmount, 0);
						}
					}
				}
				else if ("center".Equals(align))
				{
					if (shiftAmount > 0)
					{
						shiftAmount = shiftAmount / 2;
						foreach (ObjectWithAttributes child in comp.getChildren())
						{
							child.offsetObject(shiftAmount, 0);
							child.offsetChildren(shiftAmount, 0);
						}
					}
				}
				break;
			}
			// At ninety degrees only after and center move anything; before and auto leave the
			// layout as it is.
			case eReferenceOrientation.ninety:
			{
				if ("after".Equals(align))
				{
					displayAlignAfter90(comp, blocks);
				}
				else if ("center".Equals(align))
				{
					displayAlignCenter90(comp, blocks);
				}
				break;
			}
			case eReferenceOrientation.one_eighty:
			{
				if ("before".Equals(align) || "auto".Equals(align))
				{
					displayAlignBeforeOrAuto180(comp, blocks);
				}
				else if ("center".Equals(align))
				{
					displayAlignCenter180(comp, blocks);
				}
				else if ("after".Equals(align))
				{
					displayAlignAfter180(comp, blocks);
				}
				break;
			}
			case eReferenceOrientation.two_seventy:
			{
				if ("after".Equals(align))
				{
					displayAlignAfter270(comp, blocks);
				}
				else if ("center".Equals(align))
				{
					displayAlignCenter270(comp, blocks);
				}
				break;
			}
			} // End switch
		}
	}

	/// <summary>
	/// Measures from the first child. Its y minus its block-progression size is compared with the
	/// content y minus the content block-progression size, and a positive difference is added to
	/// every child's y. Returns true only when a shift was applied.
	/// </summary>
	private bool displayAlignBeforeOrAuto180(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.first();
		int bottomOfTallestChild = block.area_y - block.area_blockProgressionDimension;
		int topOfComp = comp.area_content_y - comp.area_content_blockProgressionDimension;
		int shiftAmount = bottomOfTallestChild - topOfComp;
		bool result = false;
		if (shiftAmount > 0)
		{
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(0, shiftAmount);
				child.offsetChildren(0, shiftAmount);
			}
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Uses the last child: when the gap from its y to the content area's y is positive, that gap
	/// is added to every child's y.
	/// </summary>
	private bool displayAlignAfter180(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int bottomOfTallestChild = block.area_y;
		int bottomOfComp = comp.area_content_y;
		int shiftAmount = bottomOfComp - bottomOfTallestChild;
		bool result = false;
		if (shiftAmount > 0)
		{
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(0, shiftAmount);
				child.offsetChildren(0, shiftAmount);
			}
			result = true;
		}

		return result;
	}

	private bool displayAlignCenter180(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int bottomOfTallestChild = block.area_y;
		int bottomOfComp = comp.area_content_y;
		int shiftAmount = bottomOfComp - bottomOfTallestChild;
		bool result = false;
		if (shiftAmount > 0)
		{
			// Center moves by half the after gap, so a 300-unit gap moves the children 150.
			shiftAmount = shiftAmount / 2;
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(0, shiftAmount);
				child.offsetChildren(0, shiftAmount);
			}
			result = true;
		}

		return result;
	}

	/// <summary>
	/// The last child's far x edge is its x plus its block-progression size. The gap from that edge
	/// to the content area's matching edge moves every child right.
	/// </summary>
	private bool displayAlignAfter90(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int rightOfTallestChild = block.area_x + block.area_blockProgressionDimension;
		int rightOfComp = comp.area_content_x + comp.area_content_blockProgressionDimension;
		int shiftAmount = rightOfComp - rightOfTallestChild;
		bool result = false;
		if (shiftAmount > 0)
		{
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(shiftAmount, 0);
				child.offsetChildren(shiftAmount, 0);
			}
			result = true;
		}

		return result;
	}

	private bool displayAlignCenter90(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int rightOfTallestChild = block.area_x + block.area_blockProgressionDimension;
		int rightOfComp = comp.area_content_x + comp.area_content_blockProgressionDimension;
		int shiftAmount = rightOfComp - rightOfTallestChild;
		bool result = false;
		if (shiftAmount > 0)
		{
			shiftAmount = shiftAmount / 2;
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(shiftAmount, 0);
				child.offsetChildren(shiftAmount, 0);
			}
			result = true;
		}

		return result;
	}

	/// <summary>
	/// At two hundred seventy degrees the shift is the last child's x minus the content x, and it
	/// is subtracted. For example, x 1500 against 1000 moves every child 500 left.
	/// </summary>
	private bool displayAlignAfter270(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int leftOfTallestChild = block.area_x;
		int leftOfComp = comp.area_content_x;
		int shiftAmount = leftOfTallestChild - leftOfComp;
		bool result = false;
		if (shiftAmount > 0)
		{
			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(-shiftAmount, 0);
				child.offsetChildren(-shiftAmount, 0);
			}
			result = true;
		}

		return result;
	}

	private bool displayAlignCenter270(FOCompositeBlock comp, GenericList blocks)
	{
		if (blocks == null || blocks.size() < 1)
		{
			return false;
		}

		ObjectWithAttributes block = (ObjectWithAttributes) blocks.last();
		int leftOfTallestChild = block.area_x;
		int leftOfComp = comp.area_content_x;
		int shiftAmount = leftOfTallestChild - leftOfComp;
		bool result = false;
		if (shiftAmount > 0)
		{
			// Center halves the shift, so 500 becomes 250.
			shiftAmount = shiftAmount / 2;

			foreach (ObjectWithAttributes child in comp.getChildren())
			{
				child.offsetObject(-shiftAmount, 0);
				child.offsetChildren(-shiftAmount, 0);
			}
			result = true;
		}

		return result;
	}


} // End class 

} // End namespace 
