/*
 * Sizes and places an external image as an inline word. calculateWidth starts from the image's
 * intrinsic size, caps the viewport by the nearest sized ancestor and by the block space left in
 * the region, and then applies content-width/content-height to the image and
 * inline/block-progression-dimension to the viewport, keeping the aspect ratio when scaling is
 * "uniform". It stores the results in the image size fields and in the content and allocation
 * dimensions. OnRepositioned, getWritableGraphics, reduceWidthTo and
 * recalculateBlockProgressionDimension read those stored values, so calculateWidth has to run
 * before them. The SizingMPS objects are scratch state that the private helpers share within one
 * calculation.
 */
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logical.blocks;
using ibex4.logging;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using System;

namespace ibex4.formattingobjects
{
    internal class FOExternalGraphic : WordBase, IShrinkableWidth, ICloneable, IPDFWritable
    {
	/// <summary>
	/// Set by the constructor or setImage. calculateWidth and reduceWidthTo dereference it
	/// directly; only setColorMask checks for null, and it logs a warning instead of failing.
	/// </summary>
	private LogicalImage _image;
	/// <summary>
	/// Scaled image size in millipoints. calculateWidth and reduceWidthTo set it, and it can differ
	/// from the content box (the viewport) that holds the image.
	/// </summary>
	private int _image_width;
	private int _image_height;
	/// <summary>
	/// Intrinsic image size as reported after computeDimensions; it is passed on to ImageBlock as
	/// the raw size.
	/// </summary>
	private int _image_raw_height;
	private int _image_raw_width;
	/// <summary>
	/// Offset of the image inside its box. OnRepositioned resets it to zero and recomputes it from
	/// the alignment properties on every call.
	/// </summary>
	public int image_offset_start_edge;
	public int image_offset_before_edge;

	public FOExternalGraphic(RenderingContext rc, float fontSize, LogicalImage image, LogicalPage page)
	    : base(rc, fontSize, page)
	{
	    _image = image;
	}

	public FOExternalGraphic(RenderingContext rc)
	    : base(rc)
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
	public override height_source getHeightSource()
	{
	    return height_source.calculate;
	}
	public LogicalImage getImage()
	{
	    return _image;
	}
	/// <summary>
	/// Applies block-progression-dimension to the viewport height. A non-auto optimum pins min,
	/// optimum and max to that value and ignores min and max. Otherwise min raises the optimum and
	/// then max lowers it, so max wins when the two conflict. For example, an optimum of 50000 with
	/// min 60000 becomes 60000, and a max of 55000 then brings it to 55000.
	/// </summary>
	private void applyViewportHeightConstraints(SizingMPS_Height viewport_height)
	{
	    var cp = get((int)ePropertyNames.BLOCK_PROGRESSION_DIMENSION);
	    var specified = cp.get(ePropertySubTypes.Optimum);
	    var min = cp.get(ePropertySubTypes.Minimum);
	    var max = cp.get(ePropertySubTypes.Maximum);
	    // optimum
	    if (!specified.getIsAuto(this))
	    {
		int spec = specified.getMps(this);
		viewport_height.optimum = spec;
		viewport_height.min = spec;
		viewport_height.max = spec;
		return;
	    }
	    if (!min.getIsAuto(this))
	    {
		// min
		int spec = min.getMps(this);
		viewport_height.min = spec;
		viewport_height.optimum = System.Math.Max(viewport_height.min, viewport_height.optimum);
	    }
	    // max
	    if (!max.getIsAuto(this))
	    {
		int spec = max.getMps(this);
		viewport_height.max = spec;
		viewport_height.optimum = System.Math.Min(viewport_height.max, viewport_height.optimum);
	    }
	}
	/// <summary>
	/// Mirrors applyViewportHeightConstraints for the inline-progression-dimension and the viewport
	/// width.
	/// </summary>
	private void applyViewportWidthConstraints(SizingMPS viewport_width)
	{
	    var cp = get((int)ePropertyNames.INLINE_PROGRESSION_DIMENSION);
	    var specified = cp.get(ePropertySubTypes.Optimum);
	    var min = cp.get(ePropertySubTypes.Minimum);
	    var max = cp.get(ePropertySubTypes.Maximum);
	    // optimum
	    if (!specified.getIsAuto(this))
	    {
		int spec = specified.getMps(this);
		viewport_width.optimum = spec;
		viewport_width.min = spec;
		viewport_width.max = spec;
		return;
	    }
	    if (!min.getIsAuto(this))
	    {
		// min
		int spec = min.getMps(this);
		viewport_width.min = spec;
		viewport_width.optimum = System.Math.Max(viewport_width.min, viewport_width.optimum);
	    }
	    // max
	    if (!max.getIsAuto(this))
	    {
		int spec = max.getMps(this);
		viewport_width.max = spec;
		viewport_width.optimum = System.Math.Min(viewport_width.max, viewport_width.optimum);
	    }
	}
	/// <summary>
	/// Applies content-height to the image height. Auto leaves the image height unchanged.
	/// scale-to-fit, scale-down-to-fit and scale-up-to-fit size the image against the viewport, and
	/// any other scaling constant changes nothing. A length is resolved with the raw image height
	/// passed to getMps. Each change goes through changeImageHeightRetainingAspect, so the width
	/// follows when the scaling is uniform.
	/// </summary>
	private void applyImageHeightConstraints(SizingMPS_Height viewport_height, SizingMPS_Height image_height, SizingMPS image_width, bool uniform)
	{
	    var p = get((int)ePropertyNames.CONTENT_HEIGHT);
	    if (!p.getIsAuto(this))
	    {
		if (p.getIsAScalingConstant())
		{
		    // SCALE_TO_FIT
		    string sp = p.getSpecifiedWithUnits();
		    if (ScalingConstants.SCALE_TO_FIT.Equals(sp))
		    {
			image_height.optimum = viewport_height.optimum;
			int ht = viewport_height.optimum;
			changeImageHeightRetainingAspect(image_height, image_width, ht, uniform);
			return;
		    }
		    if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(sp))
		    {
			// For scale-down-to-fit the target is the smaller of the current image height and the
			// viewport max. For example, an image height of 80000 and a viewport max of 50000 give
			// 50000.
			image_height.max = System.Math.Min(image_height.max, viewport_height.optimum);
			int ht = System.Math.Min(image_height.optimum, viewport_height.max);
			changeImageHeightRetainingAspect(image_height, image_width, ht, uniform);
			return;
		    }
		    if (ScalingConstants.SCALE_UP_TO_FIT.Equals(sp))
		    {
			// scale-up-to-fit raises the image min to at least the viewport optimum and targets
			// the larger of the image optimum and the viewport min.
			image_height.min = System.Math.Max(image_height.min, viewport_height.optimum);
			int ht = System.Math.Max(image_height.optimum, viewport_height.min);
			changeImageHeightRetainingAspect(image_height, image_width, ht, uniform);
			return;
		    }

		}
		else
		{
		    // need to resize
		    int ht = p.getMps(this, image_height.raw_value);
		    changeImageHeightRetainingAspect(image_height, image_width, ht, uniform);
		}
	    }

	    return;
	}
	/// <summary>
	/// Sets the image width optimum. With uniform scaling it then derives the height's optimum, min
	/// and max by dividing the width values by the raw aspect ratio. For example, a raw size of
	/// 2000x1000 gives an aspect of 2, so a new width of 40000 yields a height of 20000.
	/// </summary>
	private void changeImageWidthRetainingAspect(SizingMPS image_width, SizingMPS_Height image_height, int new_width, bool uniform)
	{
	    image_width.optimum = new_width;
	    if (uniform)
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
	}
	/// <summary>
	/// Height counterpart of changeImageWidthRetainingAspect: it multiplies the height values by
	/// the raw aspect ratio to get the width range.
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
	/// Width counterpart of applyImageHeightConstraints, driven by content-width. It uses the same
	/// three fit keywords and resolves a length with the raw width passed to getMps.
	/// </summary>
	private void applyImageWidthConstraints(SizingMPS viewport_width, SizingMPS image_width, SizingMPS_Height image_height, bool uniform)
	{
	    var p = get((int)ePropertyNames.CONTENT_WIDTH);
	    if (!p.getIsAuto(this))
	    {
		if (p.getIsAScalingConstant())
		{
		    // SCALE_TO_FIT
		    string sp = p.getSpecifiedWithUnits();
		    if (ScalingConstants.SCALE_TO_FIT.Equals(sp))
		    {
			changeImageWidthRetainingAspect(image_width, image_height, viewport_width.optimum, uniform);
			return;
		    }
		    if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(sp))
		    {
			int wid = System.Math.Min(image_width.max, viewport_width.optimum);
			// scale-down-to-fit resizes only when the smaller of the image max and the viewport
			// optimum is below the current image width. Otherwise the width stays as it is.
			if (wid < image_width.optimum)
			{
			    changeImageWidthRetainingAspect(image_width, image_height, System.Math.Min(image_width.optimum, viewport_width.max), uniform);
			}
			return;
		    }
		    if (ScalingConstants.SCALE_UP_TO_FIT.Equals(sp))
		    {
			image_width.min = System.Math.Max(image_width.min, viewport_width.optimum);
			changeImageWidthRetainingAspect(image_width, image_height, System.Math.Max(image_width.optimum, viewport_width.min), uniform);
			return;
		    }
		}
		else
		{
		    // need to resize
		    int wid = p.getMps(this, image_width.raw_value);
		    // The resolved width is applied through setAll before the aspect-preserving change,
		    // whereas the height path sets only the optimum.
		    image_width.setAll(wid);
		    changeImageWidthRetainingAspect(image_width, image_height, wid, uniform);
		}
	    }
	    return;
	}
	/// <summary>
	/// Returns raw width over raw height. It falls back to 1 when the raw height is 0, and it is 0
	/// only when the raw width is 0, which is the case the callers check for.
	/// </summary>
	private float getAspectRatio(SizingMPS image_width, SizingMPS_Height image_height)
	{
	    float r = 1.0f;             // avoid divide by zero
	    if (image_height.raw_value != 0)
	    {
		r = (((float)image_width.raw_value) / ((float)image_height.raw_value));
	    }
	    return r;
	}
	/// <summary>
	/// Used when only content-height was given under uniform scaling, so the width range follows
	/// the height range.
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
	/// True when content-width or content-height was specified as a percentage, that is, when the
	/// value ends in "%".
	/// </summary>
	private bool getDependsOnViewportSize(Property content_width)
	{
	    string measurement = content_width.getSpecifiedWithUnits();
	    if (StringHelper.endsWidth(measurement, "%"))
	    {
		return true;
	    }
	    return false;
	}
	public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
	{
	    // The viewport is the content box that holds the image; the image size itself may end up
	    // larger or smaller than it.
	    SizingMPS viewport_width = new SizingMPS(); // inline-progression-dimension
	    SizingMPS_Height viewport_height = new SizingMPS_Height(); // block-progression dimension
	    SizingMPS image_width = new SizingMPS(); // inline-progression-dimension
	    SizingMPS_Height image_height = new SizingMPS_Height(); // block-progression dimension
	    // Must run before the width and height are read, because the intrinsic size comes from it.
	    _image.computeDimensions(rc, this);
	    // we do 'content-width'
	    image_width.optimum = _image.getWidthMps();
	    image_width.raw_value = _image.getWidthMps();
	    // we do 'content-height'
	    image_height.optimum = _image.getHeightMps();
	    image_height.raw_value = _image.getHeightMps();
	    // viewport tries for intrinsic size, which will be replaced if 'height' or 'width' are specified
	    viewport_width.optimum = image_width.optimum;
	    // Both viewport dimensions start at the intrinsic image size, and the later steps can
	    // shrink or replace them.
	    viewport_height.optimum = image_height.optimum;
	    /*
	     * do this first, because we have to decide what to do about aspect ratio on images etc.
	     * note, currently not scaling the viewport if it ends up bigger than outside bounds to match the scaled image....
	     */
	    ObjectWithAttributes traitparent = this;
	    // Climbs to the nearest ancestor with a positive content inline dimension and caps the
	    // viewport width by it. For example, a 300000 image in a 200000 column gets a 200000
	    // viewport. If the cap leaves the width at 0, the climb continues to further ancestors.
	    while (true)
	    {
		traitparent = traitparent.getParent();
		if (traitparent == null)
		{
		    break;
		}
		if (traitparent.content_inline_progression_dimension > 0)
		{
		    viewport_width.optimum = System.Math.Min(viewport_width.optimum, traitparent.content_inline_progression_dimension);
		    if (viewport_width.optimum > 0)
		    {
			break;
		    }
		}
	    }
	    // Available height starts at the region's content block dimension, and each ancestor's
	    // block border and padding is subtracted from it. If an ancestor has a positive explicit
	    // block-progression-dimension, that value minus the border and padding accumulated so far,
	    // including its own, replaces the available height and the climb stops. For example, a
	    // 100000 block with 10000 of border and padding leaves 90000.
	    FORegion r = getContainingRegion();
	    if (r != null)
	    {
		int available = r.content_block_progression_dimension;
		int block_dims = 0;
		for (ObjectWithAttributes trait = getParent(); trait != null && !(trait is FORegion); trait = trait.getParent())
		{
		    block_dims += trait.getBorderAndPaddingBlock();
		    available -= trait.getBorderAndPaddingBlock();
		    if (trait.getHasProperty((int)ePropertyNames.BLOCK_PROGRESSION_DIMENSION))
		    {
			var cspd = (BlockProgressionDimensionProperty)trait.get((int)ePropertyNames.BLOCK_PROGRESSION_DIMENSION);
			Property cop = cspd.get(ePropertySubTypes.Optimum);
			if (!cop.getIsAuto(trait))
			{
			    int mps = cop.getMps(trait);
			    if (mps > 0)
			    {
				mps -= block_dims;
				available = mps;
				break;
			    }
			}
		    }
		}
		viewport_height.optimum = System.Math.Min(viewport_height.optimum, available);
	    }
	    var scaling = get((int)ePropertyNames.SCALING);
	    string sc = scaling.getSpecifiedWithUnits();
	    // Aspect-preserving scaling is on only when the scaling property is exactly "uniform".
	    bool uniform = "uniform".Equals(sc);
	    var cv_prop_c = get((int)ePropertyNames.CONTENT_WIDTH);
	    var cv_prop_y = get((int)ePropertyNames.CONTENT_HEIGHT);
	    var vp_prop_w = get((int)ePropertyNames.INLINE_PROGRESSION_DIMENSION);
	    var vp_w = vp_prop_w.get(ePropertySubTypes.Optimum);
	    var vp_w_max = vp_prop_w.get(ePropertySubTypes.Maximum);
	    vp_prop_w.get(ePropertySubTypes.Minimum);
	    var vp_prop_h = get((int)ePropertyNames.BLOCK_PROGRESSION_DIMENSION);
	    var vp_h = vp_prop_h.get(ePropertySubTypes.Optimum);
	    vp_prop_h.get(ePropertySubTypes.Minimum);
	    var vp_h_max = vp_prop_h.get(ePropertySubTypes.Maximum);
	    // here we do the height of the image
	    if (cv_prop_y.getIsAScalingConstant())
	    {
		// first height
		applyViewportHeightConstraints(viewport_height);
		// With a scaling-constant content-height, the viewport constraints are applied first so
		// that the fit keywords work against the final viewport height.
		applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
	    }
	    else
	    {
		// Otherwise the image is sized first, and the viewport constraints are applied afterwards
		// to the viewport only.
		applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
		applyViewportHeightConstraints(viewport_height);
	    }
	    if (cv_prop_c.getIsAScalingConstant())
	    {
		// first width
		applyViewportWidthConstraints(viewport_width);
		// The width follows the same ordering rule as the height.
		applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
	    }
	    else
	    {
		applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
		applyViewportWidthConstraints(viewport_width);
	    }
	    // A percentage content size is applied again when the viewport max is still smaller than
	    // the image, so the percentage is taken against the constrained viewport.
	    if (viewport_width.max < image_width.optimum)
	    {
		if (getDependsOnViewportSize(cv_prop_c))
		{
		    applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
		}
	    }
	    if (viewport_height.max < image_height.optimum)
	    {
		if (getDependsOnViewportSize(cv_prop_y))
		{
		    applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
		}
	    }
	    // HEIGHT-WIDTH
	    if (uniform)
	    {
		// make sure, if the height and width or specified or derived from different images, that the width matches the aspect ratio of the height
		if (cv_prop_c.getIsAuto(this) && !cv_prop_y.getIsAuto(this))
		{
		    // Under uniform scaling, when only one of content-width or content-height is set, the
		    // other dimension is derived from it through the raw aspect ratio.
		    scaleImageWidthFromHeight(image_width, image_height);
		}
		if (!cv_prop_c.getIsAuto(this) && cv_prop_y.getIsAuto(this))
		{
		    scaleImageHeightFromWidth(image_width, image_height);
		}
	    }

	    // An auto viewport shrinks to the image but never grows past its max.
	    if (vp_h.getIsAuto(this))
	    {
		// how large is fine, if allow-overflow is not on
		viewport_height.optimum = System.Math.Min(viewport_height.max, image_height.optimum);
	    }
	    if (vp_w.getIsAuto(this))
	    {
		// how large is fine, if allow-overflow is not on
		viewport_width.optimum = System.Math.Min(viewport_width.max, image_width.optimum);
	    }

	    // With an explicit maximum and scale-down-to-fit, the image height is applied once more if
	    // it still exceeds that maximum.
	    if (!vp_h_max.getIsAuto(this) && cv_prop_y.getIsAScalingConstant() && ScalingConstants.SCALE_DOWN_TO_FIT.Equals(cv_prop_y.getSpecifiedWithUnits()))
	    {
		if (vp_h_max.getMps(this) < image_height.optimum)
		{
		    // needs to be smaller than the max
		    applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);   // now compensate
		}
	    }
	    if (!vp_w_max.getIsAuto(this) && cv_prop_c.getIsAScalingConstant() && ScalingConstants.SCALE_DOWN_TO_FIT.Equals(cv_prop_c.getSpecifiedWithUnits()))
	    {
		if (vp_w_max.getMps(this) < image_width.optimum)
		{
		    // needs to be smaller than the max
		    applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);   // now compensate
		}
	    }

	    // save calculation data...
	    _image_height = image_height.optimum;
	    // The allocation adds the inline and block border and padding to the content (viewport)
	    // size.
	    _image_width = image_width.optimum;
	    _image_raw_height = image_height.raw_value;
	    _image_raw_width = image_width.raw_value;
	    content_block_progression_dimension = viewport_height.optimum;
	    content_inline_progression_dimension = viewport_width.optimum;
	    allocation_inline_progression_dimension = content_inline_progression_dimension + getBorderAndPaddingInline();
	    allocation_block_progression_dimension = content_block_progression_dimension + getBorderAndPaddingBlock();
	}
	/// <summary>
	/// Places the image inside its allocation. Both parameters are unused, and the content offsets
	/// are reset to the start and before border and padding on every call.
	/// </summary>
	public override void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
	{
	    // Left-over space is the allocation minus the scaled image and the border and padding. For
	    // example, an allocation of 120000 holding a 100000 image with no borders leaves 20000.
	    int image_left_over_width = allocation_inline_progression_dimension - _image_width - getBorderAndPaddingInline();
	    int image_left_over_height = allocation_block_progression_dimension - _image_height - getBorderAndPaddingBlock();
	    content_offset_start_edge = getBorderAndPaddingStart();
	    content_offset_before_edge = getBorderAndPaddingBefore();
	    image_offset_before_edge = 0;
	    image_offset_start_edge = 0;
	    if (image_left_over_width > 0)
	    {
		// where the box is placed (ift)
		string align = getTextAlignConsideringWritingMode();
		// Horizontal placement follows text-align with the writing mode taken into account.
		// "center" adds half of the left-over space (10000 in the example above), "end" or "right"
		// adds all of it, and any other value keeps the image at the start edge.
		if ("center".Equals(align))
		{
		    image_offset_start_edge += image_left_over_width / 2;
		}
		else if ("end".Equals(align) || "right".Equals(align))
		{
		    image_offset_start_edge += image_left_over_width;
		}
	    }
	    // Vertical placement follows display-align in the same way, with "center" adding half and
	    // "after" or "bottom" adding all of the left-over space.
	    if (image_left_over_height > 0)
	    {
		// where the image is rendered inside the box (imagealign)
		string align = (@get((int)ePropertyNames.DISPLAY_ALIGN)).getString(this);
		if ("center".Equals(align))
		{
		    image_offset_before_edge += image_left_over_height / 2;
		}
		else if ("after".Equals(align) || "bottom".Equals(align))
		{
		    image_offset_before_edge += image_left_over_height;
		}
	    }
	}
	/// <summary>
	/// Turns an allocation width into an image width by removing the inline border and padding.
	/// </summary>
	private void adjustImageScaleWidthForBorders()
	{
	    // just reshuffling number crunching, does not to this event for ancestors.
	    _image_width -= getBorderAndPaddingInline();
	}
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
	public override int recalculateWidth()
	{
	    return allocation_inline_progression_dimension;
	}
	/// <summary>
	/// Builds the renderable image from the sizes stored by calculateWidth or reduceWidthTo. When
	/// overflow is "hidden", the image is clipped to the content box.
	/// </summary>
	public ImageBlock getWritableGraphics(RenderingContext rc)
	{
	    ImageBlock g = new ImageBlock(rc, this);
	    g.setImage(getImage());
	    g.setAreaFieldsAndColorsFrom(this, false, false);
	    if ("hidden".Equals(get((int)ePropertyNames.OVERFLOW).getString(this)))
	    {
		ClipRect rect = new ClipRect();
		rect.inline_progression_dimension = content_inline_progression_dimension;
		rect.block_progression_dimension = content_block_progression_dimension;
		g.setClippingArea(rect);
	    }
	    g.setScaledWidth(_image_width).setScaledHeight(_image_height).setRawHeight(_image_raw_height).setRawWidth(_image_raw_width);
	    return g;
	}
	public int getScaledHeight()
	{
	    return _image_height;
	}
	/// <summary>
	/// Takes the minimum block-progression-dimension when it is set, otherwise the scaled image
	/// height, and adds the block border and padding. The result is capped by the parent region's
	/// content height minus the borders, unless that difference is 0. For example, with a region of
	/// 500000, borders of 4000 and an image of 600000, the result is capped to 496000.
	/// </summary>
	public override int recalculateBlockProgressionDimension()
	{
	    var block_progression_dimension = get((int)ePropertyNames.BLOCK_PROGRESSION_DIMENSION).get(ePropertySubTypes.Minimum);
	    if (!block_progression_dimension.getIsAuto(this))
	    {
		allocation_block_progression_dimension = block_progression_dimension.getMps(this);
	    }
	    else
	    {
		allocation_block_progression_dimension = _image_height;
	    }
	    int borders = getBorderAndPaddingBlock();
	    allocation_block_progression_dimension += borders;
	    ObjectWithAttributes region = getParentRegion();
	    int availableSpace = region.content_block_progression_dimension - borders;
	    if (availableSpace != 0)
	    {
		allocation_block_progression_dimension = System.Math.Min(allocation_block_progression_dimension, availableSpace);
	    }
	    return allocation_block_progression_dimension;
	}
	public int recalculateBlockProgressionDimension2()
	{
	    // Returns the stored allocation without recomputing it.
	    return allocation_block_progression_dimension;
	}
	/// <summary>
	/// Returns 0 when there is no positive scaled height.
	/// </summary>
	private float getScaledAspectRatio()
	{
	    float aspect = 0f;
	    if (_image_height > 0)
	    {
		aspect = (((float)_image_width) / ((float)_image_height));
	    }
	    return aspect;
	}
	/// <summary>
	/// Sets the allocation width to mps and rescales the image to fit inside it. The aspect ratio
	/// comes from the scaled size, then from the image itself, then from the raw size. For example,
	/// a 200000x100000 scaled image reduced to 120000 with 20000 of border and padding becomes
	/// 100000x50000. The allocation block dimension is not changed here.
	/// </summary>
	public void reduceWidthTo(int mps, bool force)
	{
	    allocation_inline_progression_dimension = mps;
	    double aspect = getScaledAspectRatio();
	    if (aspect == 0.0)
	    {
		aspect = _image.getAspectRatio();
	    }
	    if (aspect == 0.0 && _image_raw_height != 0)
	    {
		aspect = ((double)_image_raw_width) / _image_raw_height;
	    }
	    _image_width = mps;
	    adjustImageScaleWidthForBorders();
	    if (aspect != 0.0)
	    {
		_image_height = ((int)(_image_width / aspect));
	    }
	}

	/// <summary>
	/// Adds nothing when there is no annotation. Otherwise it records the ImageBlock's allocation
	/// dimensions.
	/// </summary>
	public override void generatePlacementRecords(RenderingContext rc, Annotation anno)
	{
	    if (anno == null)
	    {
		return;
	    }
	    ImageBlock graphics = getWritableGraphics(rc);
	    PlacementRecord r = new PlacementRecord(0, 0, graphics.allocation_block_progression_dimension / 1000, graphics.allocation_inline_progression_dimension,
		graphics.allocation_block_progression_dimension, null);
	    anno.addPlacementRecord(r);
	}
	public override IPDFWriter getWriter()
	{
	    return new PDFFOExternalGraphicWriter();
	}
	/// <summary>
	/// When specified widths settle the auto data, it returns early without sizing the image.
	/// Otherwise it runs a full calculateWidth, which also stores the sizes, and reports the
	/// allocation width.
	/// </summary>
	public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
	{
	    AutoData data = new AutoData();
	    if (checkForSpecifiedWidths(data))
	    {
		return data;
	    }
	    calculateWidth(rc, null);	//  determine the sizes from the graphic
	    data.all_words_mps = allocation_inline_progression_dimension;
	    return data;
	}
	public override bool getHeightPropertyAppliesToThisElement(int which_call)
	{
	    return true;
	}
    }
}
