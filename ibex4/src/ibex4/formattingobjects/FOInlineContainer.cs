/*
 * An inline-level object whose content is block-level. It owns a BlockLevelAspect that is parented
 * to it and handles the block content. Visitors, repositioning and block-dimension recalculation
 * are all forwarded to that aspect, while the width stays as already set.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
    internal class FOInlineContainer : InlineLevelNode, AReferenceArea, IPDFWritable
    {
	private BlockLevelAspect _block_level_aspect;
	public FOInlineContainer(RenderingContext rc)
	    : base(rc)
	{
	    _block_level_aspect = new BlockLevelAspect(rc);
	    _block_level_aspect.setParent(this);
	}
	/// <summary>
	/// The child list is cloned and reparented to the clone, so the clone's children do not point
	/// back to the original.
	/// </summary>
	public override object Clone()
	{
	    FOInlineContainer r = ((FOInlineContainer)(base.Clone()));
	    if (_children != null)
	    {
		r._children = ((GenericList)(_children.Clone()));
		setParentOfAllChildrenInCollection(r, r._children);
	    }
	    return r;
	}
	public override bool getCanContainCharacterData()
	{
	    return false;
	}
	public override bool getAllowsText()
	{
	    return false;
	}
	public override string getDescriptionForErrorMessages()
	{
	    return "inline-container";

	}
	public override bool getCanContainBlockLevelChildren()
	{
	    return true;
	}
	public BlockLevelAspect getBlockLevelAspect()
	{
	    return _block_level_aspect;
	}
	public override int recalculateWidth()
	{
	    return allocation_inline_progression_dimension;
	}
	/// <summary>
	/// Does nothing on purpose; recalculateWidth just returns the stored allocation width.
	/// </summary>
	public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
	{
	}
	public override void accept(IVisitor visitor)
	{
	    visitor.push(this);
	    _block_level_aspect.accept(visitor);
	    visitor.pop();
	}

	public IPDFWriter getWriter()
	{
	    return new PDFFOInlineContainerWriter();
	}

	/// <summary>
	/// Shifts the aspect's content by the change in allocation offset, and returns early when
	/// neither offset changed. For example, moving the start edge from 1000 to 4000 shifts the
	/// content by 3000.
	/// </summary>
	public override void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
	{
	    int dist_offset_start_edge = (allocation_offset_start_edge - old_allocation_offset_start_edge);
	    int dist_offset_before_edge = (allocation_offset_before_edge - old_allocation_offset_before_edge);
	    if ((dist_offset_start_edge == 0) && (dist_offset_before_edge == 0))
	    {
		return;
	    }
	    _block_level_aspect.offsetObject(dist_offset_start_edge, dist_offset_before_edge);
	}
	public override int recalculateBlockProgressionDimension()
	{
	    base.recalculateBlockProgressionDimension();
	    // The border and padding is measured before recalculation so it can be added back to the
	    // aspect's new height. For example, an allocation of 12000 with a content height of 10000
	    // keeps a border of 2000 around whatever height the aspect reports.
	    int border = allocation_block_progression_dimension - content_block_progression_dimension;
	    _block_level_aspect.recalcOwnBPDAfterLockCheck(getRC());	// invoke the pages etc
	    content_block_progression_dimension = _block_level_aspect.allocation_block_progression_dimension;
	    // and restore the border
	    allocation_block_progression_dimension = content_block_progression_dimension + border;
	    return allocation_block_progression_dimension;
	}
	public override height_source getHeightSource()
	{
	    return height_source.calculate;
	}
	public override bool getHeightPropertyAppliesToThisElement(int which_call)
	{
	    return true;
	}
    }
}
