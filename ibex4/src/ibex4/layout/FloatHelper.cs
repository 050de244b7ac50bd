/*
 * Positions a float inside a reference area during layout. placeFloat first sets the reference
 * area's two inline dimensions to the inferred float width and lays the float out against a copy
 * of the stack that is trimmed down to that area. It then pushes the float below earlier floats
 * named by its clear value, keeps it from starting above the flow's current content, and chooses a
 * side. After that it shifts the float sideways, or moves it down, around each earlier float it
 * overlaps vertically. intrusion measures the horizontal overlap used for those shifts, and every
 * clear path ends in moveDown, which can only increase the before offset.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.layout;

internal class FloatHelper
{
    /// <summary>
    /// Returns how far flot reaches across block in the inline direction, using each object's
    /// cumulative horizontal offset in the reference area. For a left float it is the float's right
    /// edge minus the block's left edge: a float at 0 with width 100 and a block at 40 give 60.
    /// Otherwise it is the block's right edge minus the float's left edge. A result of zero or less
    /// means the two do not overlap horizontally.
    /// </summary>
    public static int intrusion(RenderingContext rc, AreaStack stack, FOFloatBase flot, ObjectWithAttributes block)
        //intrusion of other floats... other meaning larger area.
    {
        int float_abs_left_edge = flot.getCumulativeOffsetFromReferenceAreaH(stack);
        int block_abs_left_edge = block.getCumulativeOffsetFromReferenceAreaH(stack);
        int intrusion_inline_direction = 0;
        bool left = flot.getIsEffectivelyLeft(rc);
        if (left)
        {
            intrusion_inline_direction = float_abs_left_edge + flot.allocation_inline_progression_dimension -
                                         block_abs_left_edge;
        }
        else
        {
            intrusion_inline_direction = block_abs_left_edge + block.allocation_inline_progression_dimension -
                                         float_abs_left_edge;
        }

        return intrusion_inline_direction;
    }

    /**
     * adjust the before offset if this float has a clear that affects it.
     */
    public void adjustForClear(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        string clear,
        ObjectWithAttributes block
    )
    {
        // A null or unrecognised clear value fails every test below and leaves the block where it
        // is. left is handled like start and right like end. both applies start and then end, so
        // the block ends up below whichever side's floats reach lower.
        if ("none".Equals(clear)) return;
        if ("start".Equals(clear))
        {
            placeObjectClearIsStart(rc, stack, ref_area, block);
            return;
        }

        if ("left".Equals(clear))
        {
            placeObjectClearIsStart(rc, stack, ref_area, block);
            return;
        }

        if ("end".Equals(clear))
        {
            placeObjectClearIsEnd(rc, stack, ref_area, block);
            return;
        }

        if ("right".Equals(clear))
        {
            placeObjectClearIsEnd(rc, stack, ref_area, block);
            return;
        }

        if ("inside".Equals(clear))
        {
            placeObjectClearIsInside(rc, stack, ref_area, block);
            return;
        }

        if ("outside".Equals(clear))
        {
            placeObjectClearIsOutside(rc, stack, ref_area, block);
            return;
        }

        if ("both".Equals(clear))
        {
            placeObjectClearIsStart(rc, stack, ref_area, block);
            placeObjectClearIsEnd(rc, stack, ref_area, block);
            return;
        }
    }

    private void moveDown(AreaStack stack, ObjectWithAttributes block, int bottom)
    {
        // bottom is an absolute bottom edge from getBottomOfLowestFloat, and a value of zero or
        // less moves nothing. When the block's current absolute top lies above that edge,
        // space_before and the top offset both grow by the gap plus one. For example, floats
        // ending at 500 and a block at 420 add 81 to each.
        if (bottom <= 0) return;
        int flot_bottom_edge_abs = block.getCumulativeOffsetFromReferenceAreaV(stack);
        int clearance = bottom - flot_bottom_edge_abs;
        if (clearance > 0)
        {
            block.space_before += clearance + 1;
            block.allocation_offset_top_edge += clearance + 1;
        }
    }

    private void placeObjectClearIsStart(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        ObjectWithAttributes flot
    )
    {
        // Each placeObjectClearIs helper differs only in the side name it passes to
        // getBottomOfLowestFloat on the reference area.
        int bottom_edge_abs = ref_area.getBottomOfLowestFloat(rc, "start");
        moveDown(stack, flot, bottom_edge_abs);
    }

    private void placeObjectClearIsEnd(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        ObjectWithAttributes flot
    )
    {
        int bottom_edge_abs = ref_area.getBottomOfLowestFloat(rc, "end");
        moveDown(stack, flot, bottom_edge_abs);
    }

    private void placeObjectClearIsInside(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        ObjectWithAttributes flot
    )
    {
        int bottom_edge_abs = ref_area.getBottomOfLowestFloat(rc, "inside");
        moveDown(stack, flot, bottom_edge_abs);
    }

    private void placeObjectClearIsOutside(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        ObjectWithAttributes flot
    )
    {
        int bottom_edge_abs = ref_area.getBottomOfLowestFloat(rc, "outside");
        moveDown(stack, flot, bottom_edge_abs);
    }

    /*
     * Float has to be positioned when it is encountered because it will effect the layout
     * of subsequent objects. This is unlike FoBlocks with absolute positioning which can be
     * positioned with a second pass at a later time.
     */
    public void placeFloat(
        RenderingContext rc,
        AreaStack stack,
        ObjectWithAttributes ref_area,
        FOBlock block,
        FOFloatBase flot,
        int inferred_float_width,
        int current_column_number_zerobased
    )
    {
        // Both inline dimensions are saved here and rolled back near the end, so the overwrite
        // that follows is temporary.
        ValueCache2 vc = new(ref_area);
        vc.store("allocation_inline_progression_dimension");
        vc.store("content_inline_progression_dimension");

        ref_area.allocation_inline_progression_dimension = inferred_float_width;
        ref_area.content_inline_progression_dimension = inferred_float_width;

        // The copy is popped until ref_area is on top, so the float is positioned as a direct
        // child of the reference area. The original stack is kept for the absolute offset
        // calculations below.
        AreaStack stack_clone = (AreaStack)stack.Clone();
        while (!ReferenceEquals(stack_clone.peek(), ref_area))
        {
            stack_clone.pop();
        }

        // Zeroing space_before stops an earlier value from pushing the float down; only the clear
        // adjustment may add to it again.
        flot.space_before = 0;
        ibex4.layout.LayoutManager.position_child_block(rc, stack_clone, flot, 0, current_column_number_zerobased);

        // Property 128 gives the clear value as specified text, which adjustForClear compares with
        // its fixed keywords.
        string clear = flot.@get(128).getSpecifiedWithUnits();
        adjustForClear(rc, stack, ref_area, clear, flot);

        // The flow line is the block's absolute top plus its accumulated block-progression extent.
        // A block at 1000 with 350 already laid out gives 1350, so a float at 1200 is lowered by
        // 150.
        int flow_abs_top_edge = block.getCumulativeOffsetFromReferenceAreaV(stack) + block.cumulative_block_progression_dimension;

        int flt_abs_top_edge = flot.getCumulativeOffsetFromReferenceAreaV(stack);

        if (flt_abs_top_edge < flow_abs_top_edge)
        {
            int diff = flow_abs_top_edge - flt_abs_top_edge;
            flot.allocation_offset_top_edge += diff;
        }

        // A float that is effectively right always goes right. Otherwise an outside float goes
        // right on odd logical pages and an inside float goes right on even ones; every other
        // float stays left.
        bool right = false;
        bool odd_page = false;
        bool right_or_bottom = flot.getIsEffectivelyRight(rc);
        if (right_or_bottom)
        {
            right = true;
        }
        else
        {
            odd_page = rc.getLogicalPageNumberIsOdd();
            if (odd_page && flot.getIsOutside())
            {
                right = true;
            }
            else if (!odd_page && flot.getIsInside())
            {
                right = true;
            }
        }

        if (right)
        {
            // The float's right edge is aligned with the block's content width: content 600 and a
            // float 200 wide give a left offset of 400.
            flot.allocation_offset_left_edge = block.content_inline_progression_dimension - flot.allocation_inline_progression_dimension;
        }

        // The earlier floats are scanned twice. The first loop finds maxmax, the furthest reach
        // from the block's left edge of floats on the side opposite this one. The second loop
        // handles each earlier float that overlaps this float vertically.
        GenericList floats_child = ref_area.getFloatsDescendantFromThisRefArea();
        if (!GenericList.empty(floats_child))
        {
            int maxmax = 0;
            int flt_base_abs_left_edge = flot.getCumulativeOffsetFromReferenceAreaH(stack);
            int block_base_abs_left_edge = block.getCumulativeOffsetFromReferenceAreaH(stack);
            // find the farthest distance of an existing floats on the opposite side. the new float must
            //clear this distance.
            foreach (FOFloatBase f in floats_child)
            {
                bool is_Left = f.getIsEffectivelyLeft(rc);
                bool is_Right = f.getIsEffectivelyRight(rc);
                if (is_Left && right_or_bottom != false)
                {
                    int left_abs_maxx = f.getCumulativeOffsetFromReferenceAreaH(stack) +
                                        f.allocation_inline_progression_dimension - block_base_abs_left_edge;
                    maxmax = Math.Max(maxmax, left_abs_maxx);
                }
                else if (is_Right && !right_or_bottom)
                {
                    int left_abs_minx = f.getCumulativeOffsetFromReferenceAreaH(stack) - block_base_abs_left_edge;
                    maxmax = Math.Max(maxmax, left_abs_minx);
                }
            }

            foreach (FOFloatBase e in floats_child)
            {
                bool is_Left = e.getIsEffectivelyLeft(rc);
                bool is_Right = e.getIsEffectivelyRight(rc);
                if (!is_Left && !is_Right) continue;

                // The float's left edge is read again on each pass because an earlier iteration
                // may have moved it with offsetObject.
                flt_base_abs_left_edge = flot.getCumulativeOffsetFromReferenceAreaH(stack);
                int lef_base_abs_left_edge = e.getCumulativeOffsetFromReferenceAreaH(stack);
                bool fufu = false;
                if (e.getOverlapsVertically(stack, flot))
                {
                    // When a left float meets an earlier left float, it moves right by the
                    // intrusion, but only if content width minus its width minus intrusion minus
                    // maxmax is still zero or more. For example, 600 - 200 - 150 - 100 = 150 fits.
                    // Otherwise fufu is set and the float drops below the other one.
                    if (!right_or_bottom && is_Left != false)
                    {
                        int intrusion_inline_direction = intrusion(rc, stack, e, flot);
                        if (block.content_inline_progression_dimension - flot.allocation_inline_progression_dimension -
                            intrusion_inline_direction - maxmax >= 0)
                        {
                            flot.offsetObject(intrusion_inline_direction, 0);
                        }
                        //If a float fails to find room on the current line it will
                        //move down to the next line. There is no need to adjust the position
                        //on the current line, because its position on the next line will not be
                        //affected.
                        else
                        {
                            fufu = true;
                        }
                    }
                    else if (!right_or_bottom && is_Right != false)
                    {
                        // Next to an earlier right float, a left float moves down only when its
                        // right edge passes that float's left edge.
                        bool right_edge_left = flt_base_abs_left_edge + flot.allocation_inline_progression_dimension >
                                               lef_base_abs_left_edge;
                        if (right_edge_left)
                        {
                            fufu = true;
                        }
                    }
                    else if (right_or_bottom && is_Left != false)
                    {
                        // Next to an earlier left float, a right float moves down when that
                        // float's right edge passes its own left edge.
                        bool left_edge_right_edge = lef_base_abs_left_edge + e.allocation_inline_progression_dimension >
                                                    flt_base_abs_left_edge;
                        if (left_edge_right_edge)
                        {
                            fufu = true;
                        }
                    }
                    else if (right_or_bottom)
                    {
                        if (is_Right)
                        {
                            // A right float next to an earlier right float moves left by the
                            // intrusion, using the same room test as the left-left case.
                            int intrusion_inline_direction = intrusion(rc, stack, e, flot);
                            if (block.content_inline_progression_dimension - flot.allocation_inline_progression_dimension -
                                intrusion_inline_direction - maxmax >= 0)
                            {
                                flot.offsetObject(-intrusion_inline_direction, 0);
                            }
                            //If a float fails to find room on the current line it will
                            //move down to the next line. There is no need to adjust the position
                            //on the current line, because its position on the next line will not be
                            //affected.
                            else
                            {
                                fufu = true;
                            }
                        }
                    }

                    if (fufu)
                    {
                        // Moving down sets the top one unit past the colliding float's top offset
                        // plus its block extent.
                        flot.allocation_offset_top_edge =
                            e.allocation_offset_top_edge + e.allocation_block_progression_dimension + 1;
                    }
                }
            }
        }

        // The float is registered with the reference area before its children are positioned. The
        // children are positioned against the trimmed stack, with int.MaxValue as the limit.
        ref_area.addFloatToReferenceArea(flot);
        flot.position_child_blocks(rc, stack_clone, int.MaxValue, false, new Spacing(false), current_column_number_zerobased); //makes sense here because its in an unusual order -- children generated before parent
        // Because the rollback comes after child positioning, the children are laid out while the
        // reference area still holds the inferred float width.
        vc.rollback();
        flot.setParent(ref_area);
    }
}
