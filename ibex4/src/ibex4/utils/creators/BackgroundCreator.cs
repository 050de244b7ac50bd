/*
 * Builds the background of one formatting object. A background colour becomes a filled rectangle
 * pushed onto the border segment list, and a background image becomes image invocations pushed
 * onto a separate list that the caller supplies. createBackground returns early when there is
 * neither a usable colour nor an image. Otherwise it stores the column offsets and refreshes the
 * border widths in the shared DecorationCreator state before either step reads them. The image
 * step resolves a url reference through the rendering context, places or tiles the first loaded
 * image according to the position and repeat properties, and sends each tile through OutputImage,
 * which brackets it with a transform on the TransformationStack.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.imageloaders;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.regularex;
using ibex4.renderer;
using System;
using System.Collections.Generic;

namespace ibex4.utils.creators
{
    class BackgroundCreator : DecorationCreator
    {
        GenericList _put_background_images_here = null;
        /// <summary>
        /// A null source leaves _borders null, so calculateRotatedBorderWidths returns false
        /// without setting any widths. createBackground reads _source directly, so it needs a
        /// non-null source.
        /// </summary>
        public BackgroundCreator(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block, GenericList put_background_images_here)
        {
            _rc = rc;
            _source = source;
            if (_source != null)
            {
                _borders = _source.getBorders();
            }
            _put_background_images_here = put_background_images_here;
            _border_block = block;
        }
        /// <summary>
        /// col_num_left and col_num_right select which column's border widths apply inside a cell.
        /// They are stored before calculateRotatedBorderWidths, which reads them.
        /// </summary>
        public void createBackground(RenderingContext rc, TransformationStack tstack, ObjectWithAttributes prioritySource, int col_num_left, int col_num_right)
        {
            bool process_color = true;
            bool process_image = true;
            if (_source.background_color == null || _source.background_color.getIsTransparent())
            {
                process_color = false;
            }
            //backgroundImage
            Property background_image_prop = _source.get(28);
            if (background_image_prop.getIsNone())
            {
                process_image = false;
            }
            if (!process_color && !process_image)
            {
                return;
            }

            _column_offset_within_cell_left = col_num_left;
            _column_offset_within_cell_right = col_num_right;

            // The widths must be ready before either add step, because both steps subtract them
            // from the allocation dimensions.
            calculateRotatedBorderWidths();
            
            if (process_color)
            {
                addBackgroundColor(rc);
            }
            if (process_image)
            {
                addBackgroundImage(rc, tstack, background_image_prop);
            }
        }
        //---------------------------------------------------
        private void addBackgroundColor(RenderingContext rc)
        {
	        // An area with zero or negative height or width is also skipped, so no empty rectangle
	        // is emitted.
	        if (_source.background_color == null || _source.background_color.getIsTransparent())
		        return;
	        if (_source.allocation_block_progression_dimension <= 0 || _source.allocation_inline_progression_dimension <= 0)
		        return;

	        // The rectangle runs from the border-box corner to the opposite interior corner, with
	        // downward extent given as a negative y. Example: with inline dimension 10000, block
	        // dimension 4000 and every border 500, _end is (9000, -3000).
	        _start.ax = 0; //corner of border box - includes line area
            _start.ay = 0; //corner of border box - includes line area
            _end.ax	= _source.allocation_inline_progression_dimension - _right_width - _left_width;
            _end.ay = -(_source.allocation_block_progression_dimension - _bottom_width - _top_width);

	        FilledRectangle obj = new FilledRectangle(rc, _start, _end, _source.background_color);
	        _border_block.push_back(obj);
        }
        private void addBackgroundImage(RenderingContext rc, TransformationStack tstack, Property backgroundImageProp)
        {
            if (backgroundImageProp == null || backgroundImageProp.getIsNone())
            {
                return;
            }
            // Stays -1 when the property is absent or fails to convert to an integer; the value is
            // passed to getImage as is.
            int bgcIndex = -1;
            if (_source.getHasProperty(268))
            {
                try
                {
                    bgcIndex = _source.get(268).getInteger(_source);
                }
                catch (Exception) { }
            }
            string url = backgroundImageProp.getString(_source);

            string urlstr = url;
            // The pattern accepts url(x) and quoted forms with optional inner spaces. Group 1
            // captures an optional opening quote and the back-reference requires the same closing
            // quote; group 2 is the image reference.
            RegexWrapper rw = rc.getRegexWrapperFactory().make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
            // A bare reference is wrapped and tried again. Example: logo.png becomes
            // url(logo.png), and group 2 then yields logo.png.
            if (!rw.getIsMatch(urlstr) && urlstr != null && urlstr.StartsWith("url(") == false)
            {
                urlstr = "url(" + urlstr + ")";
                if (!rw.getIsMatch(urlstr))
                {
                    Logger.getLogger().warning("background image '" + url + "' cannot be parsed");
                    return;
                }
            }
            RegexResult result = rw.execute(urlstr);
            string image_ref = result.value(0, 2);
            List<LogicalImage> logical_images = null;
            // Only the first returned image is used. A null or empty result draws nothing and logs
            // nothing.
            logical_images = _rc.getImage(image_ref, null, bgcIndex, null);
            if (logical_images == null || 0 == logical_images.Count)
            {
                return;
            }
            Property background_position_horizontal = _source.get(30);
            Property background_position_vertical = _source.get(31);
            Property background_repeat = _source.get(29);
            string horizontal = background_position_horizontal.getSpecifiedWithUnits();
            string vertical = background_position_vertical.getSpecifiedWithUnits();
            string repeat = background_repeat.getString(_source);
            LogicalImage logical_image = logical_images[0];

            int image_width_mps = logical_image.getWidthMps();
            int image_height_mps = logical_image.getHeightMps();
            
            int image_offset_left = 0;
            int image_offset_top = 0;
            // interior_block_progression_dimension is the allocation width less the left and right
            // borders, and is used for horizontal placement. interior_inline_progression_dimension
            // is the height less the top and bottom borders, and is used for vertical placement.
            int interior_block_progression_dimension = _source.allocation_inline_progression_dimension - _left_width - _right_width;
            int interior_inline_progression_dimension = _source.allocation_block_progression_dimension - _top_width - _bottom_width;
            // Keywords and the 0% and 50% forms are compared as literal strings from
            // getSpecifiedWithUnits. Example for center: an interior width of 9000 and an image
            // width of 3000 give 9000/2 - 3000/2 = 3000.
            bool positioned_as_left = ("left".Equals(horizontal) || "0%".Equals(horizontal));
            if (positioned_as_left)
            {
                image_offset_left = 0;
            }
            else
            {
                bool positioned_as_center = ("center".Equals(horizontal) || "50%".Equals(horizontal));
                if (positioned_as_center)
                {
                    image_offset_left = (interior_block_progression_dimension) / 2 - image_width_mps / 2;
                }
                else
                {
                    bool positioned_as_right = ("right".Equals(horizontal));
                    if (positioned_as_right)
                    {
                        image_offset_left = (interior_block_progression_dimension) - image_width_mps;
                    }
                    else
                    {
                        // Any other horizontal value is resolved by getMps against a temporary
                        // PCDATA whose fake FOLine parent has the free width as its allocation
                        // width. When the image is at least as wide as the area, the offset stays
                        // 0.
                        int horizontal_extra_space = _source.allocation_inline_progression_dimension - image_width_mps;
                        if (horizontal_extra_space > 0)
                        {
                            ObjectWithAttributes len_calc_helper = new ibex4.formattingobjects.inline.PCDATA(_rc, 0, _rc.getLogicalPage());
                            ObjectWithAttributes fakeContainer = new FOLine(_rc);
                            len_calc_helper.setPermitInvalidHierarchy(true).setDisconnectedFromParents(true).setParent(fakeContainer);
                            fakeContainer.allocation_inline_progression_dimension = horizontal_extra_space;
                            image_offset_left = background_position_horizontal.getMps(len_calc_helper);
                        }
                    }
                }
            }
            bool positioned_as_top = ("top".Equals(vertical) || "0%".Equals(vertical));
            if (positioned_as_top)
            {
                image_offset_top = 0;
            }
            else
            {
                bool positioned_as_center = ("center".Equals(vertical) || "50%".Equals(vertical));
                if (positioned_as_center)
                {
                    image_offset_top = (interior_inline_progression_dimension) / 2 - image_height_mps / 2;
                }
                else
                {
                    bool positioned_as_bottom = ("bottom".Equals(vertical));
                    if (positioned_as_bottom)
                    {
                        image_offset_top = (interior_inline_progression_dimension) - image_height_mps;
                    }
                    else
                    {
                        // Vertical lengths use the same temporary helper, with the free height set
                        // as the FOBlock container's allocation_inline_progression_dimension.
                        int vertical_extra_space = _source.allocation_block_progression_dimension - image_height_mps;
                        if (vertical_extra_space > 0)
                        {
                            ObjectWithAttributes len_calc_helper = new ibex4.formattingobjects.inline.PCDATA(_rc, 0, _rc.getLogicalPage());
                            FOBlock fakeContainer = new FOBlock(_rc);
                            len_calc_helper.setPermitInvalidHierarchy(true).setDisconnectedFromParents(true).setParent(fakeContainer);
                            fakeContainer.allocation_inline_progression_dimension = vertical_extra_space;
                            image_offset_top = background_position_vertical.getMps(len_calc_helper);
                        }
                    }
                }
            }

            // repeat-y restarts the vertical offset at 0 and keeps the computed horizontal one;
            // every tile is shifted by the left and top border widths. Example: an area height of
            // 4000 and an image height of 1500 give tiles at 0, 1500 and 3000.
            if ("repeat-y".Equals(repeat))
            {
                image_offset_top = 0;
                // An image height of 0 stops after one tile, so the loop cannot run forever.
                while (image_offset_top < (_source.allocation_block_progression_dimension))
                {
                    OutputImage(rc, tstack, logical_image, image_offset_left + _left_width, image_offset_top + _top_width);
                    if (image_height_mps == 0)
                    {//prevent infinite loop
                        Logger.getLogger().info("background image height is zero");
                        break;
                    }
                    image_offset_top += image_height_mps;
                }
            }
            else if ("repeat-x".Equals(repeat))
            {
                // repeat-x restarts the horizontal offset at 0 and keeps the computed vertical
                // one; a zero image width ends the loop after one tile.
                image_offset_left = 0;
                while (image_offset_left < (_source.allocation_inline_progression_dimension))
                {
                    OutputImage(rc, tstack, logical_image, image_offset_left + _left_width, image_offset_top + _top_width);
                    if (image_width_mps == 0)
                    {//prevent infinite loop
                        Logger.getLogger().info("background image width is zero");
                        break;
                    }
                    image_offset_left += image_width_mps;
                }
            }
            else if ("repeat".Equals(repeat))
            {
                // repeat fills rows from top to bottom and each row from left to right, starting
                // at 0, so the computed position is ignored.
                image_offset_top = 0;
                while (image_offset_top < (_source.allocation_block_progression_dimension))
                {
                    image_offset_left = 0;
                    while (image_offset_left < (_source.allocation_inline_progression_dimension))
                    {
                        OutputImage(rc, tstack, logical_image, image_offset_left + _left_width, image_offset_top + _top_width);
                        if (image_width_mps == 0)
                        {//prevent infinite loop
                            Logger.getLogger().info("background image width is zero");
                            break;
                        }
                        image_offset_left += image_width_mps;
                    }
                    if (image_height_mps == 0)
                    {//prevent infinite loop
                        Logger.getLogger().info("background image height is zero");
                        break;
                    }
                    image_offset_top += image_height_mps;
                }
            }
            else
            {//repeat is n-r
                // Any other repeat value draws a single tile at the computed position.
                OutputImage(rc, tstack, logical_image, image_offset_left + _left_width, image_offset_top + _top_width);
            }
        }
        /// <summary>
        /// A tile lying wholly to the left of, above, right of or below the allocation area is
        /// skipped; a tile that is partly inside is still emitted whole. Example: an offset of
        /// -2000 with width 1500 is dropped, since -500 is less than 0.
        /// </summary>
        private void OutputImage(RenderingContext rc, TransformationStack tstack, LogicalImage logical_image, int offset_from_left, int offset_from_top)
        {
            int new_offset_from_left = offset_from_left;
            int new_offset_from_top = offset_from_top;
            if (offset_from_left + logical_image.getWidthMps() < 0)
            {
                return;
            }
            if (offset_from_left > _source.allocation_inline_progression_dimension)
            {//right edge
                return;
            }
            if (offset_from_top + logical_image.getHeightMps() < 0)
            {
                return;
            }
            if (offset_from_top > _source.allocation_block_progression_dimension)
            {//bottom edge
                return;
            }
            // The tile position is applied on top of the transform currently at the top of tstack.
            // The matching pop at the end restores the caller's transform for later drawing.
            PDFTransparencyGroupXObject xobj = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(rc, logical_image);
            Name name_identifier = AbstactImageInvocationWriter.getImageNamePointer(logical_image, xobj);
            Transform tmatrix = TransformationHelper.makeBorderTransform(tstack, tstack.peek().transformed_object, new_offset_from_left, new_offset_from_top);
            tstack.push(tmatrix);

            // Vector images get a raw-to-scaled ratio of 1 and their own size as the scaled size,
            // so they are drawn at their natural size.
            if (logical_image is VectorImage)
            {
                VectorImage vi = (VectorImage)logical_image;
                VectorImageInvocation invoke = new VectorImageInvocation(vi, name_identifier, xobj, 0, true);
                invoke.setRawToScaledRatioWidth(1)
                    .setRawToScaledRatioHeight(1)
                    .setScaledWidth(logical_image.getWidthMps())
                    .setScaledHeight(logical_image.getHeightMps())
                    .setTransform(tstack.peek());
                _put_background_images_here.push_back(invoke);
            }
            else
            {
                // Bitmaps take one more transform shifted by the image height. It is captured into
                // the invocation and popped at once, leaving only the outer push for the final
                // pop.
                Transform qmatrix = TransformationHelper.makeBorderTransform(tstack, tstack.peek().transformed_object, 0, logical_image.getHeightMps());
                tstack.push(qmatrix);
                AbstractImageInvocation invoke = new BitmapInvocation(logical_image, name_identifier, xobj, 0, true);
                invoke.setScaledWidth(logical_image.getWidthMps())
                    .setScaledHeight(logical_image.getHeightMps())
                    .setTransform(tstack.peek())
                    ;
                tstack.pop();
                _put_background_images_here.push_back(invoke);
            }
            tstack.pop();
        }
    }
}
