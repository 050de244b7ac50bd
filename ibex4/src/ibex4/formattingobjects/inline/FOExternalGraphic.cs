/*
 * Sizes and positions an external graphic placed inline. It works out the image's scaled size and
 * the size of the viewport around it from content-width and content-height, the inline- and
 * block-progression-dimension properties, the scaling property, the image's intrinsic size, and
 * the space that ancestors and the region allow. The scaled and allocation sizes that the other
 * members read are set by calculateWidth. OnRepositioned then aligns the image within any spare
 * viewport space, and reduceWidthTo or recalculateBlockProgressionDimension can shrink it later.
 * The private helpers change the SizingMPS objects passed to them and use the raw intrinsic size
 * as the basis for aspect ratios.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline
{
    internal class FOExternalGraphic : WordBase, IShrinkableWidth, ICloneable, IPDFWritable
    {
        /// <summary>
        /// Transform handed to the link placement record; it is set only through the setter and
        /// never computed here.
        /// </summary>
        private Transform _link_placement_transform;
        private LogicalImage _image;

        /// <summary>
        /// Image size after scaling, filled by calculateWidth and changed by reduceWidthTo; the
        /// unscaled pair keeps the intrinsic size, which reduceWidthTo can fall back on for the
        /// aspect ratio.
        /// </summary>
        private int _image_width_scaled;
        private int _image_height_scaled;
        private int _image_height_unscaled;
        private int _image_width_unscaled;

        /// <summary>
        /// Offsets of the image within the content area, computed by OnRepositioned from text-align
        /// and display-align when the viewport is larger than the image.
        /// </summary>
        public int image_offset_start_edge;
        public int image_offset_before_edge;

        public FOExternalGraphic(RenderingContext rc, float fontSize, LogicalImage image, LogicalPage page)
             : base(rc, fontSize, page)
        {
            _image = image;
        }

        public FOExternalGraphic(RenderingContext rc) : base(rc)
        { 
        }

        public void setImage(LogicalImage im)
        {
            _image = im;
        }

        public override bool getIsWhitespace()
        {
            return false;
        }

        public Transform getLinkPlacementTransform()
        {
            return _link_placement_transform;
        }

        public void setLinkPlacementTransform(Transform t)
        {
            _link_placement_transform = t;
        }


        public override constants.height_source getHeightSource()
        {
            return constants.height_source.calculate;
        }

        public LogicalImage getImage()
        {
            return _image;
        }

        /// <summary>
        /// An explicit optimum sets min, optimum and max to one value. Otherwise a set minimum
        /// raises the optimum and a set maximum then lowers it, so the maximum wins when the two
        /// conflict. Example: optimum 500000 and max 300000 give an optimum of 300000.
        /// </summary>
        private void applyViewportHeightConstraints(SizingMPS_Height viewport_height)
        {
            Property block_progression_dimension = get(Ids.BLOCK_PROGRESSION_DIMENSION);

            Property ip_length = block_progression_dimension.get(Ids.OPTIMUM);
            Property ip_min = block_progression_dimension.get(Ids.MINIMUM);
            Property ip_max = block_progression_dimension.get(Ids.MAXIMUM);

            if (!ip_length.getIsAuto(this))
            {
                int val = ip_length.getMps(this);
                viewport_height.optimum = val;
                viewport_height.min = val;
                viewport_height.max = val;
            }
            else
            {
                if (!ip_min.getIsAuto(this))
                {
                    int val2 = ip_min.getMps(this);
                    viewport_height.min = val2;
                    viewport_height.optimum = Math.Max(viewport_height.min, viewport_height.optimum);
                }

                if (!ip_max.getIsAuto(this))
                {
                    int val2 = ip_max.getMps(this);
                    viewport_height.max = val2;
                    viewport_height.optimum = Math.Min(viewport_height.max, viewport_height.optimum);
                }
            }
        }

        /// <summary>
        /// Same rules as the height version, applied to inline-progression-dimension.
        /// </summary>
        private void applyViewportWidthConstraints(SizingMPS viewport_width)
        {
            Property inline_progression_dimension = get(Ids.INLINE_PROGRESSION_DIMENSION);

            Property ip_length = inline_progression_dimension.get(Ids.OPTIMUM);
            Property ip_min = inline_progression_dimension.get(Ids.MINIMUM);
            Property ip_max = inline_progression_dimension.get(Ids.MAXIMUM);

            if (!ip_length.getIsAuto(this))
            {
                int val = ip_length.getMps(this);
                viewport_width.optimum = val;
                viewport_width.min = val;
                viewport_width.max = val;
            }
            else
            {
                if (!ip_min.getIsAuto(this))
                {
                    int val2 = ip_min.getMps(this);
                    viewport_width.min = val2;
                    viewport_width.optimum = Math.Max(viewport_width.min, viewport_width.optimum);
                }

                if (!ip_max.getIsAuto(this))
                {
                    int val2 = ip_max.getMps(this);
                    viewport_width.max = val2;
                    viewport_width.optimum = Math.Min(viewport_width.max, viewport_width.optimum);
                }
            }
        }

        /// <summary>
        /// Auto leaves the image size alone. scale-to-fit sets the height to the viewport optimum.
        /// scale-down-to-fit caps the image maximum at the viewport optimum and takes the smaller
        /// of the image optimum and the viewport max. scale-up-to-fit raises the minimum and takes
        /// the larger of the two. Any other value is resolved by getMps with the raw image height
        /// as the reference. Every case goes through changeImageHeightRetainingAspect, so uniform
        /// scaling also changes the width.
        /// </summary>
        private void applyImageHeightConstraints(SizingMPS_Height viewport_height,
                                                 SizingMPS_Height image_height, 
                                                 SizingMPS image_width,
                                                 bool uniform)
        {
            Property content_height = get(Ids.CONTENT_HEIGHT);

            if (content_height.getIsAuto(this))
            {
            }
            else if (content_height.getIsAScalingConstant())
            {
                string mode = content_height.getSpecifiedWithUnits();
                if (ScalingConstants.SCALE_TO_FIT.Equals(mode))
                {
                    image_height.optimum = viewport_height.optimum;
                    int heig = viewport_height.optimum;
                    changeImageHeightRetainingAspect(image_height, image_width, heig, uniform);
                }
                else if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(mode))
                {
                    image_height.max = Math.Min(image_height.max, viewport_height.optimum);

                    int heig = Math.Min(image_height.optimum, viewport_height.max);
                    changeImageHeightRetainingAspect(image_height, image_width, heig, uniform);
                }
                else if (ScalingConstants.SCALE_UP_TO_FIT.Equals(mode))
                {
                    image_height.min = Math.Max(image_height.min, viewport_height.optimum);
                    int heig = Math.Max(image_height.optimum, viewport_height.min);
                    changeImageHeightRetainingAspect(image_height, image_width, heig, uniform);
                }
            }
            else
            {
                int heig = content_height.getMps(this, image_height.raw_value);
                changeImageHeightRetainingAspect(image_height, image_width, heig, uniform);
            }
        }

        /// <summary>
        /// Only the width optimum is set directly. With uniform scaling, all three height values
        /// are recomputed as width divided by the raw aspect ratio. Example: a raw size of 400000
        /// by 200000 gives an aspect of 2, so a new width of 100000 makes the height optimum 50000.
        /// </summary>
        private void changeImageWidthRetainingAspect(SizingMPS image_width, SizingMPS_Height image_height, int new_width, bool uniform)
        {
            image_width.optimum = new_width;

            if (uniform)
            {

                float aspect = getAspectRatio(image_width, image_height);
                // The aspect is zero only when the raw width is zero; the heights are then left
                // unchanged rather than divided by zero.
                if (aspect == 0)
                {
                    return;
                }

                image_height.optimum = (int)(image_width.optimum / aspect);
                image_height.min = (int)(image_width.min / aspect);
                image_height.max = (int)(image_width.max / aspect);

            }
        }

        /// <summary>
        /// Mirror of the width version: it sets the height optimum and, when uniform, rebuilds all
        /// three width values as height times the raw aspect ratio. Example: an aspect of 2 and a
        /// new height of 50000 give a width of 100000.
        /// </summary>
        private void changeImageHeightRetainingAspect(SizingMPS_Height image_height, SizingMPS image_width, int new_height, bool uniform)
        {
            image_height.optimum = new_height;

            if (uniform)
            {

                float aspect = getAspectRatio(image_width, image_height);
                if (aspect == 0)
                {
                    return;
                }

                image_width.optimum = (int)(image_height.optimum * aspect);
                image_width.min = (int)(image_height.min * aspect);
                image_width.max = (int)(image_height.max * aspect);

            }
        }

        /// <summary>
        /// Width counterpart of applyImageHeightConstraints, with two differences.
        /// scale-down-to-fit shrinks only when the smaller of image max and viewport optimum is
        /// below the current image optimum. An explicit length first sets min, optimum and max of
        /// the width to that length.
        /// </summary>
        private void applyImageWidthConstraints(SizingMPS viewport_width,
                                                SizingMPS image_width,
                                                SizingMPS_Height image_height,
                                                bool uniform)
        {
            Property content_width = get(Ids.CONTENT_WIDTH);

            if (content_width.getIsAuto(this))
            {
            }
            else if (content_width.getIsAScalingConstant())
            {
                string mode = content_width.getSpecifiedWithUnits();
                if (ScalingConstants.SCALE_TO_FIT.Equals(mode))
                {
                    changeImageWidthRetainingAspect(image_width, image_height, viewport_width.optimum, uniform);
                }
                else if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(mode))
                {
                    int new_width = Math.Min(image_width.max, viewport_width.optimum);
                    if (new_width < image_width.optimum)
                    {
                        changeImageWidthRetainingAspect(image_width, image_height, Math.Min(image_width.optimum, viewport_width.max), uniform);
                    }
                }
                else if (ScalingConstants.SCALE_UP_TO_FIT.Equals(mode))
                {
                    image_width.min = Math.Max(image_width.min, viewport_width.optimum);
                    changeImageWidthRetainingAspect(image_width, image_height, Math.Max(image_width.optimum, viewport_width.min), uniform);
                }
            }
            else
            {
                int new_width = content_width.getMps(this, image_width.raw_value);
                image_width.setAll(new_width);
                changeImageWidthRetainingAspect(image_width, image_height, new_width, uniform);
            }
        }

        /// <summary>
        /// Uses the raw intrinsic sizes rather than the scaled ones, so repeated rescaling keeps
        /// the original proportions; a zero raw height gives 1.0.
        /// </summary>
        private float getAspectRatio(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float ratio = 1.0f;
            if (image_height.raw_value != 0)
            {
                ratio = (image_width.raw_value / (float)image_height.raw_value);
            }
            return ratio;
        }

        /// <summary>
        /// Called when only the height was specified under uniform scaling; it applies the raw
        /// aspect ratio to the width and leaves the height as it is.
        /// </summary>
        private void scaleImageWidthFromHeight(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float aspect = getAspectRatio(image_width, image_height);
            if (aspect == 0)
            {
                return;
            }

            image_width.optimum = (int)(image_height.optimum * aspect);
            image_width.min = (int)(image_height.min * aspect);
            image_width.max = (int)(image_height.max * aspect);
        }

        private void scaleImageHeightFromWidth(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float aspect = getAspectRatio(image_width, image_height);
            if (aspect == 0)
            {
                return;
            }

            image_height.optimum = (int)(image_width.optimum / aspect);
            image_height.min = (int)(image_width.min / aspect);
            image_height.max = (int)(image_width.max / aspect);
        }

        /// <summary>
        /// True for a specified value ending in %, such as 50%; calculateWidth uses this to decide
        /// whether to apply the image constraints again.
        /// </summary>
        private bool getDependsOnViewportSize(Property content_width)
        {
            string val = content_width.getSpecifiedWithUnits();
            if (StringHelper.endsWidth(val,"%"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// calculates the width and height of the external graphic and of its viewport
        /// </summary>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            // iv_ holds the viewport size and image_size_ holds the image itself; both start at
            // the intrinsic size, and raw_value records that intrinsic size as the basis for
            // aspect ratios.
            SizingMPS iv_width = new SizingMPS();
            SizingMPS_Height iv_height = new SizingMPS_Height();

            SizingMPS image_size_width = new SizingMPS();
            SizingMPS_Height image_size_height = new SizingMPS_Height();

            _image.computeDimensions(rc, this);

            int image_optimum_width = _image.getWidthMps();
            int image_optimum_height = _image.getHeightMps();

            image_size_width.optimum = image_optimum_width;
            image_size_width.raw_value = image_optimum_width;

            image_size_height.optimum = image_optimum_height;
            image_size_height.raw_value = image_optimum_height;

            iv_width.optimum = image_optimum_width;
            iv_height.optimum = image_optimum_height;

            // Walks up to the nearest ancestor with a positive content width and caps the viewport
            // width at it. If the cap leaves zero, as with a zero-width image, the walk continues
            // upward. Example: a 300000-wide image inside a block 200000 wide gets a 200000
            // viewport.
            ObjectWithAttributes parent = this;
            while (true)
            {
                if (parent == null)
                {
                    break;
                }

                parent = parent.getParent();
                if (parent == null)
                {
                    break;
                }

                if (parent.content_inline_progression_dimension > 0)
                {
                    iv_width.optimum = Math.Min(iv_width.optimum, parent.content_inline_progression_dimension);
                    if (iv_width.optimum > 0)
                    {
                        break;
                    }
                }
            }

            // if inside a region, obtain from there the block progression dimensions with which to compute the height in the case it's %

            // the parent may constrain the maximum height.
            {
                // The available height starts at the region's content height and loses each
                // ancestor's block border and padding on the way up to the region. The first
                // ancestor with a positive explicit block-progression-dimension replaces it with
                // that value minus the border and padding gathered so far, its own included.
                // Example: region 700000 and a parent with 10000 border and padding and a height
                // of 300000 give 290000. Without a containing region the viewport height stays at
                // the image height.
                var containing_region = getContainingRegion();
                if (containing_region != null)
                {
                    // get the containing region height, and get up the tree to the closest height constraint,
                    // which is most likely a fixed height one

                    int h = containing_region.content_block_progression_dimension;

                    int bpc = 0;

                    for (ObjectWithAttributes node = getParent(); node != null; node = node.getParent())
                    {
                        if (node is FORegion)
                        {
                            break;
                        }

                        bpc += node.getBorderAndPaddingBlock();
                        h -= node.getBorderAndPaddingBlock();

                        if (node.getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
                        {
                            Property bpd_property = node.get(Ids.BLOCK_PROGRESSION_DIMENSION);

                            BlockProgressionDimensionProperty bpd = (BlockProgressionDimensionProperty)bpd_property;
                            Property len = bpd.get(Ids.OPTIMUM);
                            if (!len.getIsAuto(node))
                            {
                                int specified_h = len.getMps(node);
                                if (specified_h > 0)
                                {
                                    specified_h -= bpc;

                                    h = specified_h;
                                    break;
                                }
                            }
                        }
                    }

                    iv_height.optimum = Math.Min(iv_height.optimum, h);
                }
            }

            // Only the exact keyword uniform keeps the aspect ratio when one dimension changes.
            string scaling_str = get(Ids.SCALING).getSpecifiedWithUnits();
            bool uniform = "uniform".Equals(scaling_str);

            Property content_width = get(Ids.CONTENT_WIDTH);
            Property content_height = get(Ids.CONTENT_HEIGHT);

            Property viewport_width = get(Ids.INLINE_PROGRESSION_DIMENSION);
            Property viewport_width_length = viewport_width.get(Ids.OPTIMUM);
            Property viewport_width_min = viewport_width.get(Ids.MINIMUM);
            Property viewport_width_max = viewport_width.get(Ids.MAXIMUM);

            Property viewport_height = get(Ids.BLOCK_PROGRESSION_DIMENSION);
            Property viewport_height_length = viewport_height.get(Ids.OPTIMUM);
            Property viewport_height_min = viewport_height.get(Ids.MINIMUM);
            Property viewport_height_max = viewport_height.get(Ids.MAXIMUM);

            // For a scaling keyword the viewport is settled first, because the image is fitted to
            // it. For lengths and auto the image step reads no viewport values, so the image is
            // sized first.
            if (content_height.getIsAScalingConstant())
            {
                applyViewportHeightConstraints(iv_height);
                applyImageHeightConstraints(iv_height, image_size_height, image_size_width, uniform);
            }
            else
            {
                applyImageHeightConstraints(iv_height, image_size_height, image_size_width, uniform);
                applyViewportHeightConstraints(iv_height);
            }

            if (content_width.getIsAScalingConstant())
            {
                applyViewportWidthConstraints(iv_width);
                applyImageWidthConstraints(iv_width, image_size_width, image_size_height, uniform);
            }
            else
            {
                applyImageWidthConstraints(iv_width, image_size_width, image_size_height, uniform);
                applyViewportWidthConstraints(iv_width);
            }

            // A percentage content size is applied again when the viewport maximum ends up below
            // the image size.
            if (iv_width.max < image_size_width.optimum)
            {
                if (getDependsOnViewportSize(content_width))
                {
                    applyImageWidthConstraints(iv_width, image_size_width, image_size_height, uniform);
                }
            }


            if (iv_height.max < image_size_height.optimum)
            {
                if (getDependsOnViewportSize(content_height))
                {
                    applyImageHeightConstraints(iv_height, image_size_height, image_size_width, uniform);
                }
            }


            // When exactly one of content-width and content-height is set, the other is derived
            // from the raw aspect ratio. Example: raw 400000 by 200000 with content-height 100000
            // gives a width of 200000.
            if (uniform)
            {
                if ((content_width.getIsAuto(this)) && (!content_height.getIsAuto(this)))
                {
                    scaleImageWidthFromHeight(image_size_width, image_size_height);                    
                }

                if ((!content_width.getIsAuto(this)) && (content_height.getIsAuto(this)))
                {
                    scaleImageHeightFromWidth(image_size_width, image_size_height);                    
                }
            }

            // An auto viewport shrinks to the image size but not past its own maximum.
            if (viewport_height_length.getIsAuto(this))
            {
                iv_height.optimum = Math.Min(iv_height.max, image_size_height.optimum);
            }

            if (viewport_width_length.getIsAuto(this))
            {
                iv_width.optimum = Math.Min(iv_width.max, image_size_width.optimum);
            }

            // With scale-to-fit or scale-down-to-fit and an explicit viewport maximum smaller than
            // the image, the image constraints are applied again against the viewport as it now
            // stands.
            if (!viewport_height_max.getIsAuto(this) && content_height.getIsAScalingConstant())
            {
                if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(content_height.getSpecifiedWithUnits()) ||
                    ScalingConstants.SCALE_TO_FIT.Equals(content_height.getSpecifiedWithUnits()))
                {
                    if (viewport_height_max.getMps(this) < image_size_height.optimum)
                    {
                        applyImageHeightConstraints(iv_height, image_size_height, image_size_width, uniform);
                    }
                }
            }

            if (!viewport_width_max.getIsAuto(this) && content_width.getIsAScalingConstant())
            {
                if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(content_width.getSpecifiedWithUnits()) ||
                    ScalingConstants.SCALE_TO_FIT.Equals(content_width.getSpecifiedWithUnits()))
                {
                    if (viewport_width_max.getMps(this) < image_size_width.optimum)
                    {
                        applyImageWidthConstraints(iv_width, image_size_width, image_size_height, uniform);
                    }
                }
            }

            // Results are kept in fields for OnRepositioned, reduceWidthTo and the getters; each
            // allocation size adds border and padding to the viewport size.
            _image_height_scaled = image_size_height.optimum;
            _image_width_scaled = image_size_width.optimum;

            _image_height_unscaled = image_size_height.raw_value;
            _image_width_unscaled = image_size_width.raw_value;

            content_block_progression_dimension  = iv_height.optimum;
            content_inline_progression_dimension = iv_width.optimum;

            allocation_inline_progression_dimension = content_inline_progression_dimension + getBorderAndPaddingInline();

            allocation_block_progression_dimension = content_block_progression_dimension + getBorderAndPaddingBlock();
        }

        /// <summary>
        /// Extra space is what is left of the allocation after the scaled image and the border and
        /// padding. text-align places it: center takes half, end or right takes all of it, and
        /// anything else none. display-align does the same vertically with center, after or bottom.
        /// Example: allocation 120000, image 80000 and no border leave 40000 extra, so center
        /// offsets the image by 20000.
        /// </summary>
        public override void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
        {
            int extra_width = allocation_inline_progression_dimension - _image_width_scaled - getBorderAndPaddingInline();
            int extra_height = allocation_block_progression_dimension - _image_height_scaled - getBorderAndPaddingBlock();

            content_offset_left_edge = getBorderAndPaddingStart();
            content_offset_top_edge = getBorderAndPaddingBefore();

            image_offset_before_edge = 0;
            image_offset_start_edge = 0;

            if (extra_width > 0)
            {
                String align = getTextAlignConsideringWritingMode(); 

                if ("center".Equals(align))
                {
                    image_offset_start_edge += extra_width / 2;
                }
                else if ("end".Equals(align) || "right".Equals(align))
                {
                    image_offset_start_edge += extra_width;
                }
            }

            if (extra_height > 0)
            {
                String disparity_before = get(Ids.DISPLAY_ALIGN).getString(this); 

                if ("center".Equals(disparity_before))
                {
                    image_offset_before_edge += extra_height / 2;
                }
                else if ("after".Equals(disparity_before) || "bottom".Equals(disparity_before))
                {
                    image_offset_before_edge += extra_height;
                }
            }
        }

        /// <summary>
        /// Turns the scaled width from an allocation width into an image width by removing inline
        /// border and padding; reduceWidthTo relies on this after it assigns the allocation width.
        /// </summary>
        private void adjustImageScaleWidthForBorders()
        {
            _image_width_scaled -= getBorderAndPaddingInline();
        }

        /// <summary>
        /// Logs a warning instead of throwing when no image is attached.
        /// </summary>
        public void setColorMask(ImageMask mask)
        {
            if (_image != null)
            {
                _image.setColorMask(mask);
            }
            else
            {
                Logger.getLogger().warning("failed to set mask, image is null");
            }
        }

        /// <summary>
        /// Returns the stored allocation width without recomputing it.
        /// </summary>
        public override int recalculateWidth()
        {
            return allocation_inline_progression_dimension;
        }

        public int getScaledHeight()
        {
            return _image_height_scaled;
        }

        /// <summary>
        /// Uses the minimum block-progression-dimension if set, otherwise the scaled image height,
        /// then adds block border and padding. The result is capped at the parent region's content
        /// height minus that border and padding, unless that difference is zero. Example: image
        /// 500000, border and padding 20000 and region 400000 give min(520000, 380000) = 380000.
        /// </summary>
        public override int recalculateBlockProgressionDimension()
        {
            Property p_height = get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.MINIMUM);
            if (!p_height.getIsAuto(this))
            {
                allocation_block_progression_dimension = p_height.getMps(this);
            }
            else
            {
                allocation_block_progression_dimension = _image_height_scaled;
            }

            int bpd = getBorderAndPaddingBlock();
            allocation_block_progression_dimension += bpd;

            ObjectWithAttributes parent = getParentRegion();
            int region_bpd = parent.content_block_progression_dimension - bpd;

            if (region_bpd != 0)
            {
                allocation_block_progression_dimension = Math.Min(allocation_block_progression_dimension, region_bpd);
            }

            return allocation_block_progression_dimension;
        }

        public int recalculateBlockProgressionDimension2()
        {
            return allocation_block_progression_dimension;
        }

        /// <summary>
        /// Returns zero when there is no positive scaled height, and reduceWidthTo then tries other
        /// sources for the ratio.
        /// </summary>
        private float getScaledAspectRatio()
        {
            float r = 0;

            if (_image_height_scaled > 0)
            {
                r = _image_width_scaled / (float)_image_height_scaled;
            }

            return r;
        }

        /// <summary>
        /// Sets the allocation width, then shrinks the image to fit while keeping its shape. The
        /// aspect ratio comes from the scaled size, otherwise from the image's own ratio, otherwise
        /// from the unscaled size. Example: 100000 with 10000 inline border and padding and a ratio
        /// of 2 gives an image 90000 wide and 45000 high. If no ratio is found, the height is left
        /// unchanged.
        /// </summary>
        public void reduceWidthTo(int mps, bool force)
        {
            allocation_inline_progression_dimension = mps;

            double r = getScaledAspectRatio();
            if (r == 0)
            {
                r = _image.getAspectRatio();
            }

            if ((r == 0) && (_image_height_unscaled != 0))
            {
                r = (_image_width_unscaled) / (double)_image_height_unscaled;
            }

            _image_width_scaled = mps;
            adjustImageScaleWidthForBorders();

            if (r != 0)
            {
                _image_height_scaled = (int)(_image_width_scaled / r);
            }
        }

        /// <summary>
        /// Records nothing without an annotation; otherwise it adds one placement record carrying
        /// the allocation sizes and the link transform.
        /// </summary>
        public override void generatePlacementRecords(RenderingContext rc, Annotation anno)
        {
            if (anno == null)
            {
                return;
            }

            PlacementRecord pr = new PlacementRecord(0, 0,
                allocation_block_progression_dimension / 1000,
                allocation_inline_progression_dimension,
                allocation_block_progression_dimension,
                getLinkPlacementTransform());

            anno.addPlacementRecord(pr);
        }

        public override IPDFWriter getWriter()
        {
            return new PDFFOExternalGraphicWriter();
        }

        /// <summary>
        /// When checkForSpecifiedWidths fills the data and returns true, that result is used as it
        /// is; otherwise a full size calculation runs and its allocation width is reported.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData ad1 = new AutoData();
            if (checkForSpecifiedWidths(ad1))
                return ad1;

            calculateWidth(rc, null);

            ad1.all_words_mps = allocation_inline_progression_dimension;

            return ad1;
        }

        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true; 
        }

        public int getImageWidthScaled()
        {
            return _image_width_scaled;
        }

        public int getImageHeightScaled()
        {
            return _image_height_scaled;
        }

        public int getImageWidthUnscaled()
        {
            return _image_width_unscaled;
        }

        public int getImageHeightUnscaled()
        {
            return _image_height_unscaled;
        }

        public override bool getNaturalLanguageBreaksKeepWithNext()
        {
            return false;
        }

        public override bool getNaturalLanguageBreaksKeepWithPrev()
        {
            return false;
        }
    }
}
