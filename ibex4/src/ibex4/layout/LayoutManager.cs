/*
 * Places block-level children inside an area stack, then adjusts them for side floats.
 * position_child_block either places a block statically or lets a user-positioned block container
 * place itself. Static placement picks a left-to-right or right-to-left routine, which sizes the
 * block through caclulate_ipd and sets offsets and a rotation origin for 0, 90, 180 or 270
 * degrees. It then copies footnotes and marginalia into the region captured beforehand and, for
 * non-floats, applies the clear adjustment and the side-float narrowing or move. All geometry
 * lives in the block's allocation and content fields, and each step reads what the step before
 * stored, so static placement has to come before the float steps. layout_region and
 * layout_footnote_region start a whole-region pass by handing the block lists to a new
 * PositionAndSplitHelper and optionally logging overflow.
 */
using ibex4;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.hyperobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
namespace ibex4.layout {
	/// <summary>
	/// Has no fields: the static methods place one block at a time, and the two instance methods
	/// start a pass over a whole region.
	/// </summary>
	internal class LayoutManager {
		/// <summary>
		/// cumulativeBlockProgressionDimension is the block-direction distance already used in the
		/// reference area, and it becomes the block's top offset once space_before is added. An
		/// absolutely positioned block that is not an FOBlockContainer gets no placement here but
		/// still goes through the footnote and float steps.
		/// </summary>
		public static void position_child_block(RenderingContext rc, AreaStack stack, BlockLevelNode block, int cumulativeBlockProgressionDimension, int current_column_number_zerobased) {
			FORegion region1 =  stack.getRegion();
			if (!block.getIsAbsolutelyPositioned()) {
				static_position_child_block_impl(rc, stack, block, cumulativeBlockProgressionDimension, current_column_number_zerobased);
				if (block is FOBlockContainer) {
					FOBlockContainer blockContainer1 =  (FOBlockContainer)block;
					// Runs after static placement, so the container sees the offsets and
					// dimensions just computed for it.
					blockContainer1.placeBlockNotPositionedByUserButRotated(rc, stack);
				}
			} else {
				if (block is FOBlockContainer) {
					FOBlockContainer blockContainer2 =  (FOBlockContainer)block;
					// User-positioned containers skip static placement entirely and set their own
					// geometry.
					blockContainer2.placeBlockPositionedByUser(rc, stack);
				}
			}
			// Footnotes and marginalia are copied only after the block has been placed, using the
			// region captured before placement.
			if (block is IContainFootnotesOrMarginalia) {
				IContainFootnotesOrMarginalia tmpIContainFootnotesOrMarginalia1 =  (IContainFootnotesOrMarginalia)block;
				tmpIContainFootnotesOrMarginalia1.copyFootnotesToFootnoteRegion(rc, region1);
				tmpIContainFootnotesOrMarginalia1.copyMarginaliaToMarginaliaRegion(rc, region1);
			}
			// Floats skip both adjustments; the clear step runs first, so any move it makes is in
			// place before float overlap is measured for narrowing.
			if (!(block is FOFloatBase)) {
				moveDownPastFloatsForClear(rc, stack, block);
				changeWidthForFloats(rc, stack, block);
			}
		}
		/// <summary>
		/// Does nothing when property 128 is specified as "auto"; otherwise it passes the specified
		/// string and the stack's reference area to the render context's FloatHelper, which makes
		/// the adjustment.
		/// </summary>
		static void moveDownPastFloatsForClear(RenderingContext rc, AreaStack stack, ObjectWithAttributes block) {
			string tmpstring1 =  block.get(128)
				.getSpecifiedWithUnits();
			// The comparison is made on the literal, so a null specified value is not treated as
			// auto and still reaches the helper.
			if ("auto".Equals(tmpstring1)) {
				return;
			}
			FloatHelper helper1 =  rc.getFloatHelper();
			ObjectWithAttributes objectWithAttributes1 =  stack.getReferenceArea();
			helper1.adjustForClear(rc, stack, objectWithAttributes1, tmpstring1, block);
		}
		/// <summary>
		/// Returns the largest intrusion among effectively-left side floats that descend from the
		/// block's containing reference area and overlap the block vertically, or 0 when there is
		/// no such area, no float, or no overlap. Unlike changeWidthForFloats it uses
		/// block.getContainingReferenceArea rather than the stack's reference area, and it ignores
		/// floats on the other side.
		/// </summary>
		public static int getMaxStartIntrusion(RenderingContext rc, AreaStack stack, ObjectWithAttributes block) {
			int tmpint1 =  0;
			ObjectWithAttributes objectWithAttributes1 =  block.getContainingReferenceArea();
			if (objectWithAttributes1 != null) {
				GenericList tmpGenericList1 =  objectWithAttributes1.getFloatsDescendantFromThisRefArea();
				if (!GenericList.empty(tmpGenericList1)) {
					foreach (ObjectWithAttributes objectWithAttributes in tmpGenericList1) {
						if (objectWithAttributes is FOFloat_Side) {
							FOFloat_Side floatside1 =  (FOFloat_Side)objectWithAttributes;
							bool tmpbool1 = floatside1.getIsEffectivelyLeft(rc);
							if (tmpbool1) {
								if (floatside1.getOverlapsVertically(stack, block)) {
									int tmpint2 =  FloatHelper.intrusion(rc, stack, floatside1, block);
									// Only a strictly larger value replaces the running maximum,
									// so zero or negative intrusions leave the result at 0.
									if (tmpint2 > tmpint1) {
										tmpint1 = tmpint2;
									}
								}
							}
						}
					}
				}
			}
			return tmpint1;
		}
		/// <summary>
		/// For side floats that descend from the stack's reference area and overlap the block
		/// vertically, finds the largest intrusion on each side. Only in mode "block" does it act
		/// on them: it narrows the block on a side where it still fits, or moves the block down
		/// past the float where it does not. Results are written straight into the block's
		/// allocation and content fields.
		/// </summary>
		static void changeWidthForFloats(RenderingContext rc, AreaStack stack, ObjectWithAttributes block) {
			// Largest intrusion among effectively-left floats, kept together with the float that
			// produced it in float_on_starts_side_1.
			int maxright_float_intrusion1 =  0;
			FOFloat_Side float_on_starts_side_1 =  null;
			// Largest intrusion among the remaining side floats, kept together with
			// float_on_ends_side_1.
			int maxleft_float_intrusion1 =  0;
			FOFloat_Side float_on_ends_side_1 =  null;
			ObjectWithAttributes containingReferenceArea =  stack.getReferenceArea();
			if (containingReferenceArea == null) {
				return;
			}
			GenericList floatsListInRefArea =  containingReferenceArea.getFloatsDescendantFromThisRefArea();
			if (GenericList.empty(floatsListInRefArea)) {
				return;
			}
			foreach (ObjectWithAttributes tmpObjectWithAttributes in floatsListInRefArea) {
				if (tmpObjectWithAttributes is FOFloat_Side) {
					FOFloat_Side floatside1 =  (FOFloat_Side)tmpObjectWithAttributes;
					bool floatIsLeft =  floatside1.getIsEffectivelyLeft(rc);
					if (floatIsLeft) {
						if (floatside1.getOverlapsVertically(stack, block)) {
							int tmpint1 =  FloatHelper.intrusion(rc, stack, floatside1, block);
							// The comparison is strict, so on a tie the first float in list order
							// stays as the one the block is moved past.
							if (tmpint1 > maxright_float_intrusion1) {
								maxright_float_intrusion1 = tmpint1;
								float_on_starts_side_1 = floatside1;
							}
						}
					} else {
						if (floatside1.getOverlapsVertically(stack, block)) {
							int tmpint1 =  FloatHelper.intrusion(rc, stack, floatside1, block);
							if (tmpint1 > maxleft_float_intrusion1) {
								maxleft_float_intrusion1 = tmpint1;
								float_on_ends_side_1 = floatside1;
							}
						}
					}
				}
			}
			// No overlapping float intrudes, so the block keeps the geometry from static
			// placement.
			if ((maxright_float_intrusion1 == 0) && (maxleft_float_intrusion1 == 0)) {
				return;
			}
			// The specified value of property 130 picks the mode: "auto" becomes "block" for
			// reference areas and "line" otherwise, and a table in "line" mode is treated as
			// "block".
			string tmpstring1 =  block.get(130)
				.getSpecifiedWithUnits();
			if ("auto".Equals(tmpstring1)) {
				if (block is AReferenceArea) {
					tmpstring1 = "block";
				} else {
					tmpstring1 = "line";
				}
			}
			if ("none".Equals(tmpstring1)) {
				return;
			}
			if (("line".Equals(tmpstring1)) && (block is FOTable) ) {
				tmpstring1 = "block";
			}
			// Only "block" changes geometry here; "none", "line" and "indent" return unchanged,
			// and any other value also leaves the block as is because the final test fails.
			if ("line".Equals(tmpstring1)) {
				return;
			}
			if ("indent".Equals(tmpstring1)) {
				return;
			}
			if ("block".Equals(tmpstring1)) {
				// Done in every block-mode case, including one where the block is only moved down.
				block.invalidateIndentCaches();
				if (maxright_float_intrusion1 > 0) {
					// If the block fits, its left edge moves right by the intrusion and both
					// inline dimensions shrink by it. For example, intrusion 40 on a 500-wide
					// allocation gives offset +40, width 460 and start_encroachment 40.
					bool fitsWithSideFloat =  getBlockFitsWithSideFloat(stack, containingReferenceArea, block, maxright_float_intrusion1);
					if (fitsWithSideFloat) {
						block.allocation_offset_left_edge +=  maxright_float_intrusion1;
						block.allocation_inline_progression_dimension -=  maxright_float_intrusion1;
						block.content_inline_progression_dimension -=  maxright_float_intrusion1;
						block.start_encroachment =  maxright_float_intrusion1;
					} else {
						if (float_on_starts_side_1 != null) {
							// The float's bottom is its top offset plus its height; the block is
							// pushed down so it starts one unit below that bottom, e.g. float top
							// 100, height 50, block at 120 gives a shift of 150-120+1 = 31 added
							// to the top edge.
							int bottom_of_float_in_ref_area =  float_on_starts_side_1.getCumulativeOffsetFromReferenceAreaV(stack)
								 + float_on_starts_side_1.allocation_block_progression_dimension;
							int block_start_in_ref_area =  block.getCumulativeOffsetFromReferenceAreaV(stack);
							int tmpint2 =  bottom_of_float_in_ref_area - block_start_in_ref_area + 1;
							block.allocation_offset_top_edge +=  tmpint2;
						}
					}
				}
				// Runs on the block as the start-side step left it, and the fit test uses only
				// this side's intrusion. A block that does not fit is moved down and the method
				// returns; a block that fits only loses width, with no shift of its left edge.
				if (maxleft_float_intrusion1 > 0) {
					bool fitsWithSideFloat =  getBlockFitsWithSideFloat(stack, containingReferenceArea, block, maxleft_float_intrusion1);
					if (! fitsWithSideFloat) {
						if (float_on_ends_side_1 != null) {
							// For the end-side float the bottom is likewise its top offset plus its
							// height, and no extra unit is added; the method returns after moving the
							// block so no end-side narrowing is applied.
							int bottom_of_float_in_ref_area =  float_on_ends_side_1.getCumulativeOffsetFromReferenceAreaV(stack)
								 + float_on_ends_side_1.allocation_block_progression_dimension;
							int block_start_in_ref_area =  block.getCumulativeOffsetFromReferenceAreaV(stack);
							int tmpint2 =  bottom_of_float_in_ref_area - block_start_in_ref_area;
							block.allocation_offset_top_edge +=  tmpint2;
							return;
						}
					} else {
						// Width shrinks on the end side only, so allocation_offset_left_edge keeps
						// its value; for example, intrusion 30 on a 460-wide allocation leaves
						// 430.
						block.allocation_inline_progression_dimension -=  maxleft_float_intrusion1;
						block.content_inline_progression_dimension -=  maxleft_float_intrusion1;
						block.end_encroachment =  maxleft_float_intrusion1;
					}
				}
			}
		}
		/// <summary>
		/// True when the block's horizontal start in the reference area plus its width plus the
		/// intrusion is strictly less than the reference area's content width, so equal totals
		/// count as not fitting. An FOBlock uses the non-auto maximum from property 100, else its
		/// non-auto minimum, else 0; other blocks use their current allocation width. Example:
		/// start 0, width 0 from auto, intrusion 120 and area 500 give 120 &lt; 500, so the block
		/// fits.
		/// </summary>
		static bool getBlockFitsWithSideFloat(AreaStack stack, ObjectWithAttributes containing_ref, ObjectWithAttributes block, int float_intrusion_from_ref_area) {
			int block_max_width_1 =  0;
			if (block is FOBlock) {
				if (block.getHasProperty(100)) {
					Property width_series_property1 =  block.get(100);
					Property max_width_property_1 =  width_series_property1.get(285);
					Property min_width_property_1 =  width_series_property1.get(283);
					if (! max_width_property_1.getIsAuto(block)) {
						block_max_width_1 =  max_width_property_1.getMps(block);
					} else {
						if (! min_width_property_1.getIsAuto(block)) {
							block_max_width_1 =  min_width_property_1.getMps(block);
						}
					}
				}
				if (block_max_width_1 == 0) {
					block_max_width_1 =  0;
				}
			} else {
				block_max_width_1 =  block.allocation_inline_progression_dimension;
			}
			int block_start_in_containing_ref_area =  block.getCumulativeOffsetFromReferenceAreaH(stack);
			if ((block_start_in_containing_ref_area + block_max_width_1 + float_intrusion_from_ref_area) < (containing_ref.content_inline_progression_dimension)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Uses a new PositionAndSplitHelper and a new Spacing on each call, so no spacing state
		/// carries over between regions. The overflow and pending-footnote lists and
		/// data_is_complete are passed to the helper as given.
		/// </summary>
		public void layout_region(RenderingContext rc, AreaStack stack, GenericList blocks, GenericList overflowBlocks, GenericList pendingFootnotesGoHere, bool data_is_complete) {
			FORegion region1 =  stack.getRegion();
			Spacing prevSpacing = new Spacing(true);
			PositionAndSplitHelper contentLayout = new PositionAndSplitHelper();
			contentLayout.layout_region(stack, overflowBlocks, rc, blocks, prevSpacing, pendingFootnotesGoHere, data_is_complete);
			// Overflow is checked only after layout has run, and only when the LogOverflow setting
			// is on.
			if (rc.Settings.LogOverflow) {
				HyperObjectsOverflowChecker checker =  rc.getHyperObjectsOverflowChecker();
				checker.checkOverflowAndLog(rc, region1, overflowBlocks);
			}
		}
		/// <summary>
		/// Same sequence as layout_region, except that it calls layout_footnotes on the helper.
		/// </summary>
		public void layout_footnote_region(RenderingContext rc, AreaStack stack, GenericList blocks, GenericList overflowBlocks, GenericList pendingFootnotesGoHere, bool data_is_complete) {
			FORegion region1 =  stack.getRegion();
			Spacing prevSpacing = new Spacing(true);
			PositionAndSplitHelper contentLayout = new PositionAndSplitHelper();
			contentLayout.layout_footnotes(stack, overflowBlocks, rc, blocks, prevSpacing, pendingFootnotesGoHere, data_is_complete);
			if (rc.Settings.LogOverflow) {
				HyperObjectsOverflowChecker checker =  rc.getHyperObjectsOverflowChecker();
				checker.checkOverflowAndLog(rc, region1, overflowBlocks);
			}
		}
		/// <summary>
		/// Chooses the variant from the block's traits_rtl flag; both fill the same fields and
		/// differ in which side's indent and border-and-padding anchor the left offset.
		/// </summary>
		static void static_position_child_block_impl(RenderingContext rc, AreaStack stack, BlockLevelNode block, int cumulative_block_progression_dimension, int current_column_number_zerobased) {
			if (!block.traits_rtl) {
				static_position_child_block_impl_LTR(rc, stack, block, cumulative_block_progression_dimension, current_column_number_zerobased);
			} else {
				static_position_child_block_impl_RTL(rc, stack, block, cumulative_block_progression_dimension, current_column_number_zerobased);
			}
		}
		/// <summary>
		/// Works out the requested inline width and whether it counts as user-specified, trying
		/// these in order: a non-auto maximum from property 100, clamped by
		/// getMaxWidthFitsWithinParentWidth; a width from columns; a width from the span at the
		/// current column. Column and span widths count as specified only when above 0, so a result
		/// of 0 falls back to filling the reference area.
		/// </summary>
		static ipd_info caclulate_ipd(AreaStack stack, BlockLevelNode block, int current_column_number_zerobased) {
			ipd_info ret_ipd = new ipd_info();
			ObjectWithAttributes owa1 =  block.getParent();
			ObjectWithAttributes bpoContainingReferenceArea =  stack.getReferenceArea();
			//CONTENT HEIGTH,WIDTH, ORIGIN
			Property ipd_property1 =  block.get(100)
				.get(285);//inline-progression-dimension.maximum   (285)
			bool ipdIsAuto =  ipd_property1.getIsAuto(block);
			ret_ipd.requested_ipd = 0; //signals that we should make block as wide as reference-area (for special cases we need to know if this is the case).
			ret_ipd.ipd_specified_by_user = false;
			if (! ipdIsAuto) {
				ret_ipd.requested_ipd =  ipd_property1.getMps(block);
				ret_ipd.ipd_specified_by_user = true;
				int iStart1 =  block.getBorderAndPaddingInline();
				ret_ipd.requested_ipd =  block.getMaxWidthFitsWithinParentWidth(block.getIsAbsolutelyPositioned(), ret_ipd.requested_ipd);
			} else if (block.getCanCalculateOwnWidthFromColumns()) {
				ret_ipd.requested_ipd =  block.getOwnWidthFromColumns();
				if (ret_ipd.requested_ipd > 0) {
					ret_ipd.ipd_specified_by_user = true;//width of column-like ctnr set by user....
				}
			} else if (block.getCanCalculateOwnWidthFromSpan()) {
				ret_ipd.requested_ipd =  block.getOwnWidthFromSpan(current_column_number_zerobased, stack);
				if (ret_ipd.requested_ipd > 0) {
					ret_ipd.ipd_specified_by_user = true;//width of column-like ctnr set by user....
				}
			}
			return ret_ipd;
		}
		/// <summary>
		/// Computes dimensions, offsets and rotation origin for a statically placed block in
		/// left-to-right text. Indents become relative to the reference area by subtracting the
		/// parent's start indent, which is 0 when the parent is null or a reference area.
		/// </summary>
		static void static_position_child_block_impl_LTR(RenderingContext rc, AreaStack stack, BlockLevelNode block, int cumulative_block_progression_dimension, int current_column_number_zerobased) {
			// Called before any indent is read below, and kept in that order.
			block.preprocessingBeforeCalculatingIndents(rc);
			ObjectWithAttributes parent1 =  block.getParent();
			ObjectWithAttributes bpoContainingReferenceArea =  stack.getReferenceArea();
			ipd_info ipdinfo1 =  caclulate_ipd(stack, block, current_column_number_zerobased);
			int parent_start_indent;
			if ((parent1 == null) || (parent1 is AReferenceArea) ) {
				parent_start_indent = 0;
			} else {
				parent_start_indent =  parent1.getIndentStart();
			}
			//INDENTS//these are relative to parent's start-edge, so reposition to 0
			int istart =  block.getIndentStart();
			int iend =  block.getIndentEnd();
			//BB-WIDTH
			int v1 =  block.getBorderAndPaddingBefore();
			int v2 =  block.getBorderAndPaddingAfter();
			int i_start =  block.getBorderAndPaddingStart();
			int i_end =  block.getBorderAndPaddingEnd();
			//CONTENT OFFSET
			int content_plus_border_offset_left_edge =  i_start; //start_edge relative to ... container ...
			int content_plus_border_offset_right_edge =  i_end;   //end_edge relative to ... container ...
			//CONTENT HEIGTH,WIDTH, ORIGIN
			if (block is AReferenceArea) {
				block.setBlockProgressionDimensionIfSpecified(false);//blocks are lowest in hierarchy
			}
			//y-offset -- old bug: need to add in relative space-before
			block.allocation_offset_top_edge =  cumulative_block_progression_dimension + block.space_before;

			int rotation1 =  block.getRotationDegreesChecked();
			if ((rotation1 == 0) || (180 == rotation1)) {
				// With no user width, the block fills the reference area minus both indents, or
				// the full content width when the reference area is a BlockLevelAspect. Example:
				// area 500, istart 20, iend 10 and border-plus-padding 5 on each side give content
				// 470 and allocation 480.
				if (! ipdinfo1.ipd_specified_by_user) {
					//if this block's container is a column or an absolutely-positioned fo:block-container, then
					if (bpoContainingReferenceArea is BlockLevelAspect) {
						block.content_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension;
					} else {
						block.content_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension - istart
							- iend;
					}
				} else {
					block.content_inline_progression_dimension =  ipdinfo1.requested_ipd;
				}
				block.allocation_inline_progression_dimension =  block.content_inline_progression_dimension + i_start
					+ i_end;
				block.allocation_block_progression_dimension =  block.content_block_progression_dimension + v1 + v2;
				//CONTENT OFFSET
				block.content_offset_left_edge =  istart - parent_start_indent; //start_edge relative to ... container ...
				block.allocation_offset_left_edge =  block.content_offset_left_edge - i_start; //allocation-offset relative to start_edge
				block.content_offset_left_edge -=  block.allocation_offset_left_edge; //adjust start_edge (i_start) relative to allocation-offset
				block.allocation_offset_top_edge =  cumulative_block_progression_dimension + block.space_before;
				block.content_offset_top_edge =  v1; // allocation (border and padding) - content
				//CONTENT ORIGIN ROTATION
				if (180 == rotation1) {
					// The origin moves to the content's far corner; with content offset 5 and
					// width 470, x becomes 475.
					block.content_origin_offset_x =  block.content_offset_left_edge
						 + block.content_inline_progression_dimension; //left-edge
					block.content_origin_offset_y =  block.content_offset_top_edge
						 + block.content_block_progression_dimension; //bottom-edge (for rotation)
					block.content_rotation_ccw_degrees = 180.0f;
				}
			} else if ((90 == rotation1) || (270 == rotation1)) {
				if (ipdinfo1.ipd_specified_by_user) {
					block.content_inline_progression_dimension =  ipdinfo1.requested_ipd;
					block.allocation_block_progression_dimension =  block.content_inline_progression_dimension + i_start
						+ i_end;
					block.allocation_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension
						 - istart - iend + i_start
						+ i_end;
					block.content_block_progression_dimension =  block.allocation_inline_progression_dimension - v1 - i_end;
				} else {
					//not so easy -- but blocks should be as big as ref_area, minus border+padding
					block.allocation_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension;
					block.content_block_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension
						 - istart - iend;
					ObjectWithAttributes parent2 =  block.getParent();// must have a parent, cannot be ref area
					// Ancestors are scanned in reversed order for the first reference area other
					// than the block with a nonzero block size, falling back to the containing
					// region. The block's height is that area's content height minus the block's
					// top offset, e.g. 800 - 120 = 680, and its content width is set equal to it.
					GenericList allParents =  block.getParentsToRegion()
						.reversed(); //reverse that list
					ObjectWithAttributes ref_area = null;
					//step through all the parents until you find a reference area (well, a the first one...)
					foreach (ObjectWithAttributes tmpparentOfThisBlock in allParents) {
						//stop with the first one that's not "this" and not zero-heigth
						if ((! ReferenceEquals(tmpparentOfThisBlock, block)) && (tmpparentOfThisBlock is AReferenceArea) 
							&& (tmpparentOfThisBlock.content_block_progression_dimension != 0) 
						) {
							ref_area = tmpparentOfThisBlock;
							break;
						}
					}
					if (ref_area == null) {
						ref_area =  block.getContainingRegion();
					}
					block.allocation_block_progression_dimension =  ref_area.content_block_progression_dimension
						 - block.allocation_offset_top_edge;
					block.content_inline_progression_dimension =  block.allocation_block_progression_dimension;
				}
				// The block size is locked only for 90 and 270 degrees; the other rotations leave
				// it unlocked here.
				block.setBPDLocked(true);
			}

			{  
				//CONTENT OFFSET
				int delta1 =  istart - parent_start_indent;
				// Recomputed for every rotation with the same value the 0/180 branch set, so
				// quarter turns get the same left offset.
				block.allocation_offset_left_edge =  delta1 - i_start;
				//CONTENT ORIGIN ROTATION
				if (90 == rotation1) {
					// For example, istart 20 and offset 15 give x 5. y reads
					// content_offset_top_edge as already stored on the block, since this method
					// sets it only for 0 and 180 degrees.
					block.content_origin_offset_x =  istart - block.allocation_offset_left_edge;//because offset_left_edge is neg.
					block.content_origin_offset_y =  block.content_offset_top_edge + v1
						 + block.content_inline_progression_dimension;
					block.content_rotation_ccw_degrees = 90.0f;
				} else if (270 == rotation1) {
					// For 270 degrees, x adds the content block size to the same start; y is the
					// negated stored top content offset minus v1.
					block.content_origin_offset_x =  istart - block.allocation_offset_left_edge
						 + block.content_block_progression_dimension;

					block.content_origin_offset_y =  -block.content_offset_top_edge - v1;
					block.content_rotation_ccw_degrees = 270.0f;
				}
			}


		}
		/// <summary>
		/// Right-to-left counterpart of the LTR method: end-side values take the start side's
		/// place, so the left offset comes from iend minus the parent's end indent, and i_end
		/// borders the left edge. Parent indents stay 0 when the parent is null or a reference
		/// area.
		/// </summary>
		static void static_position_child_block_impl_RTL(RenderingContext rc, AreaStack stack, BlockLevelNode block, int cumulative_block_progression_dimension, int current_column_number_zerobased) {
			block.preprocessingBeforeCalculatingIndents(rc);
			ObjectWithAttributes parent1 =  block.getParent();//AreaStack handles the two defaults - reference area and containing area
			ObjectWithAttributes bpoContainingReferenceArea =  stack.getReferenceArea();
			ipd_info ipdinfo1 =  caclulate_ipd(stack, block, current_column_number_zerobased);
			//INDENTS//these are relative to parent's start-edge, so reposition to 0
			int istart =  block.getIndentStart();
			int iend =  block.getIndentEnd();
			//BB-WIDTH
			int v1 =  block.getBorderAndPaddingBefore();
			int v2 =  block.getBorderAndPaddingAfter();
			int i_start =  block.getBorderAndPaddingStart();
			int i_end =  block.getBorderAndPaddingEnd();
			//CONTENT OFFSET
			int content_plus_border_offset_left_edge =  i_end; //start_edge relative to ... container ...
			int content_plus_border_offset_right_edge =  i_start;   //end_edge relative to ... container ...
			//INDENTS
			int parent_start_indent = 0; //we don't inherit indents - this is a reference area
			int parent_end_indent = 0; //we don't inherit indents - this is a reference area
			if ((parent1 != null) && (!(parent1 is AReferenceArea)) ) {
				parent_start_indent =  parent1.getIndentStart();
				parent_end_indent =  parent1.getIndentEnd();
			}
			//CONTENT HEIGTH,WIDTH, ORIGIN
			if (block is AReferenceArea) {
				block.setBlockProgressionDimensionIfSpecified(false);//blocks are lowest in hierarchy
			}
			//y-offset -- old bug: need to add in relative space-before
			block.allocation_offset_top_edge =  cumulative_block_progression_dimension + block.space_before;

			int rotation1 =  block.getRotationDegreesChecked();
			// Used as the left position for every rotation; for example, iend 10, parent end
			// indent 0 and i_end 5 give an allocation offset of 5.
			int delta1 =  iend - parent_end_indent;
			if ((rotation1 == 0) || (180 == rotation1)) {
				if (! ipdinfo1.ipd_specified_by_user) {
					//if this block's container is a column or an absolutely-positioned fo:block-container, then
					if (bpoContainingReferenceArea is BlockLevelAspect) {
						block.content_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension;
					} else {
						block.content_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension - istart
							- iend;
					}
				} else {
					block.content_inline_progression_dimension =  ipdinfo1.requested_ipd;
				}
				block.allocation_inline_progression_dimension =  block.content_inline_progression_dimension + i_end
					+ i_start;
				block.allocation_block_progression_dimension =  block.content_block_progression_dimension + v1 + v2;
				//CONTENT OFFSET
				block.content_offset_left_edge =  delta1; //start_edge relative to ... container ...
				// After the next line content_offset_left_edge equals i_end, the content's offset
				// inside the allocation.
				block.allocation_offset_left_edge =  block.content_offset_left_edge - i_end; //allocation-offset relative to start_edge
				block.content_offset_left_edge -=  block.allocation_offset_left_edge; //adjust start_edge (i_start) relative to allocation-offset
				block.allocation_offset_top_edge =  cumulative_block_progression_dimension + block.space_before;
				block.content_offset_top_edge =  v1; // allocation (border and padding) - content
				//CONTENT ORIGIN ROTATION
				if (180 == rotation1) {
					block.content_origin_offset_x =  block.content_offset_left_edge
						 + block.content_inline_progression_dimension; //left-edge
					block.content_origin_offset_y =  block.content_offset_top_edge
						 + block.content_block_progression_dimension; //bottom-edge (for rotation)
					block.content_rotation_ccw_degrees = 180.0f;
				}
			} else if ((90 == rotation1) || (270 == rotation1)) {
				if (ipdinfo1.ipd_specified_by_user) {
					block.content_inline_progression_dimension =  ipdinfo1.requested_ipd;
					block.allocation_block_progression_dimension =  block.content_inline_progression_dimension + i_end
						+ i_start;
					block.allocation_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension
						 - istart - iend + i_end
						+ i_start;
					// Same formula as the LTR method, with i_start in place of i_end.
					block.content_block_progression_dimension =  block.allocation_inline_progression_dimension - v1 - i_start;
				} else {
					//not so easy -- but blocks should be as big as ref_area, minus border+padding
					block.allocation_inline_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension;
					block.content_block_progression_dimension =  bpoContainingReferenceArea.content_inline_progression_dimension
						 - istart - iend;
					ObjectWithAttributes parent2 =  block.getParent();// must have a parent, cannot be ref area
					GenericList allParents =  block.getParentsToRegion()
						.reversed(); //reverse that list
					ObjectWithAttributes ref_area = null;
					//step through all the parents until you find a reference area (well, a the first one...)
					foreach (ObjectWithAttributes tmpparentOfThisBlock in allParents) {
						//stop with the first one that's not "this" and not zero-heigth
						if ((! ReferenceEquals(tmpparentOfThisBlock, block)) && (tmpparentOfThisBlock is AReferenceArea) 
							&& (tmpparentOfThisBlock.content_block_progression_dimension != 0) 
						) {
							ref_area = tmpparentOfThisBlock;
							break;
						}
					}
					if (ref_area == null) {
						ref_area =  block.getContainingRegion();
					}
					block.allocation_block_progression_dimension =  ref_area.content_block_progression_dimension
						 - block.allocation_offset_top_edge;
					block.content_inline_progression_dimension =  block.allocation_block_progression_dimension;
				}
				block.setBPDLocked(true);
			}

			// Recomputed for every rotation from delta1, giving the same value the 0/180 branch
			// set.
			block.allocation_offset_left_edge =  delta1 - i_end;
			//CONTENT ORIGIN ROTATION
			if (90 == rotation1) {
				// The rotation origins use istart exactly as the LTR method does, not the mirrored
				// end values.
				block.content_origin_offset_x =  istart - block.allocation_offset_left_edge;//because offset_left_edge is neg.
				block.content_origin_offset_y =  block.content_offset_top_edge + v1
					 + block.content_inline_progression_dimension;
				block.content_rotation_ccw_degrees = 90.0f;
			} else if (270 == rotation1) {
				block.content_origin_offset_x =  istart - block.allocation_offset_left_edge
					 + block.content_block_progression_dimension;

				block.content_origin_offset_y =  -block.content_offset_top_edge - v1;
				block.content_rotation_ccw_degrees = 270.0f;
			}


		}
	}
}
