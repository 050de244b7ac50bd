using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using xslfo.interfaces;
using xslfo.renderer;
using torbera.destinations.pdf;
using torbera.logging;
using torbera.logical;
using xslfo.constants;
using xslfo.utils;
using xslfo.properties;
using xslfo.logical.blocks;
using xslfo.logical;
using xslfo.regions;
using xslfo.destinations.pdf.writers;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Defines a XSL-FO foreign inline object.
	/// </summary>
	internal class FOWordGraphic:FOWord, IShrinkableWidth, IPDFWritable, ICloneable
	{
		/// <summary>
		/// Raw sizes are the image's own dimensions; scaled sizes are what gets drawn. All are in
		/// millipoints.
		/// </summary>
		private LogicalImage _image;
		private int _imageScaledWidth;
		private int _imageScaledHeight;
		private int _imageRawWidth;
		private int _imageRawHeight;
		
		public FOWordGraphic(RenderingContext rc,float fontSize,LogicalImage image,LogicalPage page):base(rc,fontSize,page)
		{
			_image = image;
		}

		/// <summary>
		/// Produce a deep copy of this object.
		/// </summary>
		public override Object Clone()
		{
			// Depth of the copy depends on FOWord.Clone; the image reference itself is not
			// duplicated here.
			return base.Clone();
		}
		
		public override bool isWhiteSpace()
		{
			return false;//graphics are never considered (special) white space
		}

		public override eHeightSource getHeightSource()
		{
			return eHeightSource.calculate;

		}
	     
		public override bool isReferenceArea()
		{
			return true;
		}

		public LogicalImage getImage()
		{
			return _image;
		}

		/// <summary>
		/// Must run before recalculateBlockProgressionDimension and getWritableGraphics, because
		/// they read the scaled sizes set here.
		/// </summary>
		public override void calculateWidth(RenderingContext rc,FOWord previousOnLine)
		{
			Property widthProp = get(PropertyConstants.CONTENT_WIDTH);
			Property heightProp = get(PropertyConstants.CONTENT_HEIGHT);
			
			//image dimensions
			_image.computeDimensions(rc,this);
			// computeDimensions has to come first, otherwise the raw sizes are stale.
			_imageRawWidth = _image.getWidthMps();
			_imageRawHeight = _image.getHeightMps();
			
			//if both are auto, don't scale
			if(widthProp.isAuto() && heightProp.isAuto())
			{

				_imageScaledWidth = _imageRawWidth;
				_imageScaledHeight = _imageRawHeight;

			}
			else if(heightProp.isAuto())
			{

				// When only the width is given, the height keeps the aspect ratio. E.g. raw
				// 200000x100000 with width 100000 gives ratio 0.5 and height 50000.
				_imageScaledWidth = widthProp.getMps(this,_imageRawWidth);
				// A raw width of 0 leaves the scaled height at its old value and avoids dividing
				// by zero.
				if(_imageRawWidth != 0)
				{
					
					double ratio = (double)_imageScaledWidth/(double)_imageRawWidth;

					_imageScaledHeight = (int)(_imageRawHeight * ratio);
				}

			}
			else if(widthProp.isAuto())
			{
				
				// This mirrors the width-only case: the width follows the height ratio.
				_imageScaledHeight = heightProp.getMps(this,_imageRawHeight);
				if(_imageRawHeight != 0)
				{
				
					double ratio = (double)_imageScaledHeight/(double)_imageRawHeight;
					
					_imageScaledWidth = (int)(_imageRawWidth * ratio);
					
				}
		
			}
			else
			{

				// When both are given, the image is stretched and the aspect ratio is not kept.
				_imageScaledWidth = widthProp.getMps(this,_imageRawWidth);
				_imageScaledHeight = heightProp.getMps(this,_imageRawHeight);
			}

			//add up the area dimensions
			Property ipdProp = get(PropertyConstants.INLINE_PROGRESSION_DIMENSION);
			if(ipdProp is ACompoundProperty)
			{
				// For a compound ipd only the optimum value is used.
				ipdProp = ipdProp.get(PropertyConstants.OPTIMUM);
			}
			if(!ipdProp.isAuto())
			{
				area_inlineProgressionDimension = ipdProp.getMps(this);
			}
			//otherwise use the image height or width, depending on the
			//orientation of this image.
			else
			{
				// The area's inline size is the image side that runs along the parent's inline
				// direction.
				if(OrientationHelper.areParallel(this, getParent()))
				{
					area_inlineProgressionDimension = _imageScaledWidth;
				}
				else
				{
					area_inlineProgressionDimension = _imageScaledHeight;
				}
			}

			//if the IPD of this area is too big for the block,
			//find a solution, or establish bad margins in the containing
			//block.
			ObjectWithAttributes parentBlock = getParentBlock();

			// Borders and padding are added before the parent comparison, so they count toward
			// overflow.
			area_inlineProgressionDimension += amountOfBordersAndPaddingInline();
			// Too wide for the parent: shrink to the parent's width and reduce the height by the
			// same factor. E.g. old 120000 into a 90000 parent gives ratio 0.75.
			if(area_inlineProgressionDimension > parentBlock.area_inlineProgressionDimension)
			{
				//Lets try scaling to fit.
				int old = area_inlineProgressionDimension;

				//make smaller by the amount that the parent block couldn't hold us
				area_inlineProgressionDimension = parentBlock.area_inlineProgressionDimension;
				// The image width is the parent width less this area's borders and padding.
				_imageScaledWidth = parentBlock.area_inlineProgressionDimension - amountOfBordersAndPaddingInline();
				
				//since it got narrower, it must also get shorter
				float ratio =(float)area_inlineProgressionDimension/(float)old;
				_imageScaledHeight = (int)(ratio*_imageScaledHeight);

			}		

		}
		
		/// <summary>
		/// The width is fixed in calculateWidth, so it is returned as is.
		/// </summary>
		public override int recalculateWidth()
		{
			
			//Never need scaling
			return area_inlineProgressionDimension;

		}
	
		public ImageBlock getWritableGraphics()
		{
			
			// The ImageBlock receives this word's area fields; the code below changes this
			// object's own area_x and area_y, so calling this twice moves it twice.
			ImageBlock agr = new ImageBlock(_r,this);
			agr.setImage(getImage());
			agr.setRotation(traits_orientation);
			ObjectWithAttributes me = this;
			
			int imageLaOff = 0;
			int imageBpOff = 0;

			// The offsets are the inline and block slack left after the image and its borders and
			// padding; only the origin shift depends on rotation.
			switch(traits_orientation)
			{
			case eReferenceOrientation.zero://0
			default:
				imageLaOff = area_inlineProgressionDimension - _imageScaledWidth - amountOfBordersAndPaddingInline();
				imageBpOff = area_blockProgressionDimension - _imageScaledHeight - amountOfBordersAndPaddingBlockDirection();
				me.area_y = area_baseline + amountOfBorderAndPaddingAfter();
				me.area_x += amountOfBorderAndPaddingStartEx();
				break;
			case eReferenceOrientation.one_eighty://180
				imageLaOff = area_inlineProgressionDimension - _imageScaledWidth - amountOfBordersAndPaddingInline();
				imageBpOff = area_blockProgressionDimension - _imageScaledHeight - amountOfBordersAndPaddingBlockDirection();
				me.area_y = area_baseline - amountOfBorderAndPaddingAfter();
				me.area_x -= amountOfBorderAndPaddingStartEx();
				break;
			case eReferenceOrientation.two_seventy://270
				imageLaOff = area_inlineProgressionDimension - _imageScaledWidth - amountOfBordersAndPaddingInline();
				imageBpOff = area_blockProgressionDimension - _imageScaledHeight - amountOfBordersAndPaddingBlockDirection();
				me.area_y = area_y - amountOfBorderAndPaddingAfter();
				me.area_x += amountOfBorderAndPaddingStartEx();
				break;
			case eReferenceOrientation.ninety://90
				imageLaOff = area_inlineProgressionDimension - _imageScaledWidth - amountOfBordersAndPaddingInline();
				imageBpOff = area_blockProgressionDimension - _imageScaledHeight - amountOfBordersAndPaddingBlockDirection();
				me.area_y = area_y + amountOfBorderAndPaddingAfter();
				// At 90 degrees the x origin is taken from the baseline minus the block size.
				me.area_x = area_baseline - area_blockProgressionDimension + amountOfBorderAndPaddingStartEx();
				break;
			}

			// Leftover inline space is given out by text-align; start or left alignment leaves the
			// position unchanged.
			if(imageLaOff > 0)
			{
				String textAlgn = getTextAlignConsideringWritingMode();
				if("center".Equals(textAlgn))
				{
					switch(traits_orientation)
					{
					case eReferenceOrientation.zero://0
					case eReferenceOrientation.one_eighty://180
						// Rotated images shift along y, because their inline direction is vertical
						// on the page.
						me.area_x+=imageLaOff/2;
						break;
					case eReferenceOrientation.ninety:
					case eReferenceOrientation.two_seventy:
						me.area_y+=imageLaOff/2;
						break;
					}
					
				}
				else if("end".Equals(textAlgn) || "right".Equals(textAlgn))
				{
					switch(traits_orientation)
					{
					case eReferenceOrientation.zero://0
					case eReferenceOrientation.one_eighty://180
						me.area_x+=imageLaOff;
						break;
					case eReferenceOrientation.ninety:
					case eReferenceOrientation.two_seventy:
						me.area_y+=imageLaOff;
						break;
					}
					
				}
	
			}
			
			// Leftover block space is given out by display-align; before or auto leaves it
			// unchanged.
			if(imageBpOff > 0)
			{
				String algn = get(PropertyConstants.DISPLAY_ALIGN).getString(this);
				if("center".Equals(algn))
				{
				
					me.area_y += imageBpOff/2;
				
				}
				else if("after".Equals(algn) || "bottom".Equals(algn))
				{
				
					me.area_y += imageBpOff;
				
				}
			
			}
	
			//finish off agr here.

			agr.setAreaFieldsFrom(me);
	
			//for clipping, the clip could be in either before-after edge, or at the
			//start-end edge, or both.
			String overflow = get(PropertyConstants.OVERFLOW).getString(this);
			if("hidden".Equals(overflow))
			{
				//the clipping component for this area.
				ClipRect rect = new ClipRect();

				//which edges are being clipped?
				if(area_content_inlineProgressionDimension != 0)
				{
					rect.width = area_content_inlineProgressionDimension;
				}
				else
				{
					rect.width = area_inlineProgressionDimension;
				}

				if(area_content_blockProgressionDimension != 0)
				{
					rect.height = area_content_blockProgressionDimension;
				}
				else
				{
					rect.height = area_blockProgressionDimension - amountOfBordersAndPaddingBlockDirection();
				}
	
				//which way is it going?
				if(area_y == area_content_y)
				{
					//area_y doesn't include the padding after.
					rect.top = area_y - amountOfBorderAndPaddingStartEx();
				}
				else
				{
					rect.top = area_content_y;
				}
				
				rect.left = area_content_x;
	
				agr.setClippingArea(rect);
			}


			// Both raw and scaled sizes are passed on so the writer can work out the scale factor.
			agr.setScaledWidth(_imageScaledWidth)
			   .setScaledHeight(_imageScaledHeight)
			   .setRawHeight(_imageRawHeight)
			   .setRawWidth(_imageRawWidth);

			switch(traits_orientation)
			{
				case eReferenceOrientation.ninety://90
				{
					// At 90 degrees the origin moves by the scaled height to make up for rotating
					// about the corner.
					agr.area_x += _imageScaledHeight;
					break;
				}
			}
			
			return agr;

		}

		/// <summary>
		/// Uses this image's own orientation, while the variant below compares it with the parent.
		/// </summary>
		public override int recalculateBlockProgressionDimension()
		{
			Property abpProp = get(PropertyConstants.BLOCK_PROGRESSION_DIMENSION);
			if(abpProp is ACompoundProperty)
			{
				abpProp = abpProp.get(PropertyConstants.OPTIMUM);
			}
			if(!abpProp.isAuto())
			{
				area_blockProgressionDimension = abpProp.getMps(this);
			}
			else
			{
				//otherwise use the image height or width, depending on the
				//orientation of this image.
				if(OrientationHelper.isHorizontal(traits_orientation))
				{
					area_blockProgressionDimension = _imageScaledHeight;
				}
				else
				{
					area_blockProgressionDimension = _imageScaledWidth;
				}
			}

			//correction for block overflow to avoid activating a subregion.

			int extraSpace =amountOfBordersAndPaddingBlockDirection();

			//add this area's dimensions
			area_blockProgressionDimension += extraSpace;


			//check for overflow
			//if overflow occurs, shrink this image appropriately.

			//content block progression dimension is the height of the parent region
			//only interested if it overflows the page.
			ObjectWithAttributes tempParent = getParentRegion();
			// The image is capped to the content height of the enclosing region, less its own
			// borders and padding.
			int region_height = tempParent.area_content_blockProgressionDimension - extraSpace;

			// A sub-region of zero height gives no limit, so the limit is taken from its parent
			// region, without taking off the extra space.
			if(tempParent is SubRegion && region_height == 0)
			{
				tempParent = tempParent.getParentRegion();
				region_height = tempParent.area_content_blockProgressionDimension;
			}

			// A limit of 0 means none is known, and no cap is applied.
			if(region_height != 0)
			{
				area_blockProgressionDimension = Math.Min(area_blockProgressionDimension,region_height);
			}

			return area_blockProgressionDimension;
		}

		/// <summary>
		/// Like the method above, but it compares orientation with the parent and also sets the
		/// content block size before borders are added.
		/// </summary>
		public int recalculateBlockProgressionDimension2()
		{
			Property abpProp = get(PropertyConstants.BLOCK_PROGRESSION_DIMENSION);
			if(abpProp is ACompoundProperty)
			{
				abpProp = abpProp.get(PropertyConstants.OPTIMUM);
			}
			if(!abpProp.isAuto())
			{
				area_blockProgressionDimension = abpProp.getMps(this);
			}
			else
			{
				//otherwise use the image height or width, depending on the
				//orientation of this image.
				if(OrientationHelper.areParallel(this,getParent()))
				{
					area_blockProgressionDimension = _imageScaledHeight;
				}
				else
				{
					area_blockProgressionDimension = _imageScaledWidth;
				}
			}

			// This is recorded before extra space is added, so the content height excludes borders
			// and padding.
			area_content_blockProgressionDimension = area_blockProgressionDimension;

			//correction for block overflow to avoid activating a subregion.

			int extraSpace =amountOfBordersAndPaddingBlockDirection();

			//add this area's dimensions
			area_blockProgressionDimension += extraSpace;


			//check for overflow
			//if overflow occurs, shrink this image appropriately.

			//content block progression dimension is the height of the parent region
			//only interested if it overflows the page.
			ObjectWithAttributes tempParent = getParentRegion();
			int region_height = tempParent.area_content_blockProgressionDimension - extraSpace;
			
			if(tempParent is SubRegion && region_height == 0)
			{
				tempParent = tempParent.getParentRegion();
				region_height = tempParent.area_content_blockProgressionDimension;
			}

			if(region_height != 0)
			{
				area_blockProgressionDimension = Math.Min(area_blockProgressionDimension,region_height);
			}

			return area_blockProgressionDimension;
		}

		/// <summary>
		/// Returns width over height, or 0 when the height is not positive, so callers can fall
		/// back.
		/// </summary>
		private float getScaledAspectRatio()
		{
			float ratio = 0;
			if(_imageScaledHeight>0)
			{
				ratio = (float)_imageScaledWidth/(float)_imageScaledHeight;
			}
			return ratio;
			
		}

		/// <summary>
		/// The force flag is ignored; the width always becomes mps.
		/// </summary>
		public void reduceWidthTo(int mps,bool force)
		{
			area_inlineProgressionDimension = mps;
			
			// Fallback order is scaled ratio, then the image's own ratio, then raw sizes. E.g.
			// ratio 2 with width 50000 gives height 25000.
			double ratio = getScaledAspectRatio();
			if(ratio == 0)
			{
				ratio = _image.getAspectRatio();
			}
			if(ratio == 0 && _imageRawHeight != 0)
			{
				ratio = (double)_imageRawWidth/(double)_imageRawHeight;
			}
			_imageScaledWidth = mps;
			if(ratio != 0)
			{
				_imageScaledHeight = (int)(_imageScaledWidth/ratio);
			}
		
		}

		public override bool willAnyContentFitIn(int mps)
		{

			// An image cannot be split, so it fits only if the space is at least its full width.
			return (mps >= _imageScaledWidth);

		}

		public override FOWord shrinkAndReturnOverflow(RenderingContext rc, int mps, bool forced)
		{
			// An image cannot be split, so there is never an overflow part.
			return null;
		}
		
		public override bool isAWordWhichIsNotText()
		{
			return true;
		}

		/// <summary>
		/// Appends the basic information pertaining to this inline graphic to the provided
		/// annotation.
		/// </summary>
		public override void appendTextObjectsToAnnotation(Annotation anno)
		{
			if(anno == null)
				return;//can't do anything with it
			
			//create a block graphic
			ImageBlock blc = getWritableGraphics();
			
			// Position and first size are divided by 1000, but the last two sizes are passed
			// unchanged in millipoints.
			ImagePlacementRecord rec = new ImagePlacementRecord(blc.area_x/1000,blc.area_y/1000,blc.area_blockProgressionDimension/1000,blc.area_inlineProgressionDimension,blc.area_blockProgressionDimension);

			anno.addPlacementRecord(rec);

		}
		
		public override IPDFWriter getWriter()
		{
			return new PDFFOGraphicWordWriter();
		}
		
		public override int getImpliedIPD()
		{
			return area_inlineProgressionDimension;
		}



	}
}
