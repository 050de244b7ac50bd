/*
 * A leader with a fixed width taken from the leader-length optimum. Its style is resolved lazily
 * from leader-pattern and rule-style. reduceWidthTo can cap the width, and expandFirstCharBy can
 * widen it by an alignment offset that replaces, rather than adds to, the previous offset.
 */
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOLeader : PCDATA, AnObjectWhichShouldBeEmpty, IPDFWritable
    {
	public int index;
	public int _amountOfDeferrementAdjustmentX;
	public int _containingReferAreaStartEdge;
	public bool _containingReferenceAreaStartEdgeIsSet;
	/// <summary>
	/// Width cap recorded by reduceWidthTo or setCalculatedMaxWidth. A value of 0 means there is no
	/// cap.
	/// </summary>
	private int _calculatedMaxWidth;
	public int leading_alignment_offset;		// used for centering, right or left alignment, used in deferment
	private eLeaderStyle _style;
	public FOLeader(RenderingContext rc)
	    : base(rc)
	{
	}
	public void setContainingRefAreaStartEdge(int edge)
	{
	    _containingReferAreaStartEdge = edge;
	    _containingReferenceAreaStartEdgeIsSet = true;
	}
	public void setDeferrmentAdjustment(int adjustment)
	{
	    _amountOfDeferrementAdjustmentX = adjustment;
	}
	/// <summary>
	/// Resolved once and then cached, so later property changes are not seen. A "rule" pattern maps
	/// rule-style dotted, dashed or double to their styles and anything else to solid. "dots" and
	/// "space" map directly, and any other pattern stays solid.
	/// </summary>
	public eLeaderStyle getStyle()
	{
	    if (_style == eLeaderStyle.NOT_SET)
	    {
		string fos = get((int)ePropertyNames.LEADER_PATTERN).getString(this);
		string lp = get((int)ePropertyNames.RULE_STYLE).getString(this);
		_style = eLeaderStyle.solid;

		if ("rule".Equals(fos))
		{
		    if ("dotted".Equals(lp))
		    {
			_style = eLeaderStyle.dots;
		    }
		    else if ("dashed".Equals(lp))
		    {
			_style = eLeaderStyle.dashes;
		    }
		    else if ("double".Equals(lp))
		    {
			_style = eLeaderStyle.double_line;
		    }
		    else
		    {
			_style = eLeaderStyle.solid;
		    }
		}
		else if ("dots".Equals(fos))
		{
		    _style = eLeaderStyle.dots;
		}
		else if ("space".Equals(fos))
		{
		    _style = eLeaderStyle.space;
		}
	    }
	    return _style;
	}
	/// <summary>
	/// Returns font_size whatever the leader-pattern is.
	/// </summary>
	public override height_source getHeightSource()
	{
	    string sp_align = get((int)ePropertyNames.LEADER_PATTERN).getString(this);
	    if ("use-content".Equals(sp_align))
	    {
		return height_source.font_size;
	    }
	    return height_source.font_size;
	}
	public override bool getIsWhitespace()
	{
	    return false;
	}
	public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
	{
	    var pl = (LeaderLengthProperty)get((int)ePropertyNames.LEADER_LENGTH);
	    int val = pl.get(ePropertySubTypes.Optimum).getMps(this);		// a leader can't stretch in line
	    // The leader-length optimum is applied only when there is no cap or the cap exceeds it.
	    // For example, with a cap of 30000 and a length of 50000, the width set by reduceWidthTo
	    // is kept.
	    if (_calculatedMaxWidth == 0 || _calculatedMaxWidth > val)
	    {
		allocation_inline_progression_dimension = val;
	    }
	    // otherwise we've already been configured
	}
	public override int recalculateWidth()
	{
	    return allocation_inline_progression_dimension;
	}

	public override int expandFirstCharBy(int increase)
	{
	    // The previous offset is removed first, so repeated calls replace it. For example, a width
	    // of 50000 with an offset of 2000 and a new increase of 5000 gives 53000.
	    allocation_inline_progression_dimension -= leading_alignment_offset;
	    leading_alignment_offset = increase;			// how much the deferment, and overall alignment has to be altered
	    allocation_inline_progression_dimension += increase;
	    return increase;
	}

	public XY getStart()
	{
	    XY xy = new XY();
	    // The y coordinate is the negated distance to the bottom of the text.
	    xy.ay = -offset_to_bottom_of_text;
	    xy.ax = allocation_offset_start_edge;
	    return xy;
	}
	/// <summary>
	/// The block height is the line-height optimum and does not depend on the font.
	/// </summary>
	public override int recalculateBlockProgressionDimension()
	{
	    allocation_block_progression_dimension = (get((int)ePropertyNames.LINE_HEIGHT).get(ePropertySubTypes.Optimum)).getMps(this);
	    return allocation_block_progression_dimension;
	}
	/// <summary>
	/// Sets both widths and records mps as the cap that calculateWidth respects.
	/// </summary>
	public void reduceWidthTo(int mps, bool force)
	{
	    content_inline_progression_dimension = allocation_inline_progression_dimension = mps;
	    _calculatedMaxWidth = mps;
	}
	public void setCalculatedMaxWidth(int mps)
	{
	    _calculatedMaxWidth = mps;
	}
	public int getCalculatedMaxWidth()
	{
	    return _calculatedMaxWidth;
	}

	public override IPDFWriter getWriter()
	{
	    return new PDFFOLeaderWordWriter();
	}
    }
}
