/*
 * Builds the segments that draw a rule-style leader: one segment of the rule thickness, or two
 * segments each a third as thick for a double line, all in the leader's foreground colour.
 * getWritableGraphics returns an empty list for null input and fills a zero block-progression
 * dimension from the parent. It then hands the list to getWritableGraphics000, which appends the
 * segments and overwrites the leader's block-progression dimension with the thickness.
 */
namespace ibex4.destinations.pdf.leaderwriters{using RenderingContext = ibex4.renderer.RenderingContext;
using FOLeader = ibex4.formattingobjects.inline.FOLeader;using FOColour = ibex4.color.FOColour;using Property = ibex4.properties.Property;using XY = ibex4.logical.XY;using Segment = ibex4.logical.Segment;using SegmentListWrapper = ibex4.utils.SegmentListWrapper;using ObjectWithAttributes=ibex4.logical.ObjectWithAttributes;
/// <summary>
/// getGap sets the spacing of a double rule to two thirds of the thickness, with a floor of 1000;
/// for example, 900 gives 600, which is raised to 1000.
/// </summary>
internal class RuleFactory{private RuleFactory(){}public static SegmentListWrapper getWritableGraphics(FOLeader word, RenderingContext rc, bool doubleLine){SegmentListWrapper leaderPoints=new SegmentListWrapper(rc);if(word==null||rc==null){return leaderPoints;}if(word.allocation_block_progression_dimension==0){ObjectWithAttributes parent=word.getParent();if(parent!=null){word.allocation_block_progression_dimension=parent.allocation_block_progression_dimension;}}getWritableGraphics000(leaderPoints,word,rc,doubleLine);return leaderPoints;}private static int getStartIndent(FOLeader word){int indent_st=word.getIndentStart();if(word.traits_rtl){indent_st=word.getIndentEnd();}return indent_st;}private static int getThickness(FOLeader word){int thickness=word.get(ibex4.constants.Ids.RULE_THICKNESS).getMps(word);return thickness;}private static void applyAlignmentAdjust(FOLeader word, XY start, XY end){Property p_align_ad=word.get(ibex4.constants.Ids.ALIGNMENT_ADJUST);string p_align_ad_str=p_align_ad.getString(word);}private static void adjustForLineThickness(FOLeader word, XY start){int thickness=getThickness(word);start.ay-=thickness/2;}private static void getWritableGraphics000(SegmentListWrapper result, FOLeader word, RenderingContext rc, bool doubleLine){int indent_st=getStartIndent(word);int thickness=getThickness(word);FOColour foreground=word.foreground_color;
XY start=word.getStart();
XY end=new XY();
// The end point sits one inline-progression dimension to the right of the start, on the same
// baseline.
end.ax=start.ax+word.allocation_inline_progression_dimension;applyAlignmentAdjust(word,start,end);
// A thickness of zero or less draws nothing and leaves the block-progression dimension as it was.
end.ay=start.ay;if(thickness>0){word.allocation_block_progression_dimension=thickness;Segment ls=null;
// For thickness 3000, the first line moves down 1000 and is 1000 thick, and the second sits 2000
// above it; integer division makes a thickness below 3 give zero-width lines.
if(!doubleLine){ls=Segment.absolute(rc,start,end,thickness,foreground);result.push_back(ls);}else{start.ay+=thickness/3;
end.ay=start.ay;ls=Segment.absolute(rc,start,end,thickness/3,foreground);result.push_back(ls);int gap=getGap(thickness);start.ay-=gap;end.ay=start.ay;ls=Segment.absolute(rc,start,end,thickness/3,foreground);result.push_back(ls);}}}private static int getGap(int thickness){int gap=thickness*2/3;if(gap<1000){gap=1000;}return gap;}}}
