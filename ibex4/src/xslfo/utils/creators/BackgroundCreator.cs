/*
 * Builds an area's background decoration: for background-color, a filled rectangle inside the
 * borders that goes into the border block, and for background-image, image blocks that go into a
 * list the caller supplies. populate must run first, because it sets the source, traits, area,
 * block and list that every later step reads. createBackground decides which of the two is needed,
 * computes the rotated border widths, and then adds the color before the image. Images are placed
 * from background-position, tiled according to background-repeat, and clipped to the source area.
 */
using System;
using torbera.logical;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.logical.blocks;
using xslfo.renderer;
using xslfo.regex;
using RegexWrapper = xslfo.regex.RegexWrapper;

namespace xslfo.utils.creators
{
	internal class BackgroundCreator : DecorationCreator
	{
		/// <summary>
		/// Image blocks go into this list, not into the border block the color rectangle is added
		/// to.
		/// </summary>
		private GenericList _putBackgroundImagesHere;

		public BackgroundCreator(RenderingContext rc)
		{
			_rc = rc;
		}

		public void populate(ObjectWithAttributes source, ObjectWithAttributes area, Traits traits, SegmentListHolder block, GenericList putBackgroundImagesHere)
		{
			// A null source keeps the border set from any earlier populate call.
			_source = source;
			if (_source != null)
			{
				_borders = _source.getBorderSet();
			}
			_traits = traits;
			_putBackgroundImagesHere = putBackgroundImagesHere;
			_area = area;
			_borderBlock = block;
		}

		public void createBackground(xslfo.renderer.RenderingContext rc, ObjectWithAttributes prioritySource, bool fillOnly, int colNum)
		{
			bool createBackgroundColor = true, createBackgroundImage = true;

			if (_traits.backgroundColor == null || _traits.backgroundColor.isTransparent())
			{
				createBackgroundColor = false;
			}

			xslfo.properties.Property backgroundImageProp = _source.get(Ids.BACKGROUND_IMAGE);
			if (backgroundImageProp.isNone())
			{
				createBackgroundImage = false;
			}

			// Returns before computing border widths when there is nothing to paint.
			if (!createBackgroundColor && !createBackgroundImage)
			{
				return;
			}

			this._colNum = colNum;
			// Must run before both add methods, which read topWidth, rightWidth, bottomWidth and
			// leftWidth.
			calculateRotatedBorderWidths();

			if (createBackgroundColor)
			{
				addBackgroundColor(rc, prioritySource.getBackgroundColorPriority());
			}
			if (createBackgroundImage)
			{
				addBackgroundImage(rc, backgroundImageProp, prioritySource.getBackgroundImagePriority());
			}
		}

		private void addBackgroundColor(xslfo.renderer.RenderingContext rc, int prior)
		{
			if (_traits.backgroundColor == null || _traits.backgroundColor.isTransparent())
			{
				return;
			}
			
			// The rectangle is the area inset by its borders, with y shrinking downward from
			// area_y. Default example: area_x=1000, ipd=5000, left=100, right=200 gives
			// start.x=1100 and end.x=5800.
			switch (_source.traits_orientation)
			{
				// Rotated cases swap which dimension runs along x and which border lies on each
				// edge; at ninety, the block-progression dimension runs along x.
				case eReferenceOrientation.ninety:
					_start.x = _area.area_x + topWidth;
					_end.x = _start.x + _area.area_blockProgressionDimension - bottomWidth - topWidth;

					_start.y = _area.area_y - rightWidth;
					_end.y = _area.area_y - _area.area_inlineProgressionDimension + leftWidth;
					break;
				case eReferenceOrientation.one_eighty:
					_start.x = _area.area_x + rightWidth;
					_end.x = _start.x + _area.area_inlineProgressionDimension - leftWidth - rightWidth;

					_start.y = _area.area_y - bottomWidth;
					_end.y = _area.area_y - _area.area_blockProgressionDimension + topWidth;
					break;
				case eReferenceOrientation.two_seventy:
					_start.x = _area.area_x + bottomWidth;
					_end.x = _start.x + _area.area_blockProgressionDimension - topWidth - bottomWidth;
					_start.y = _area.area_y - leftWidth;
					_end.y = _area.area_y - _area.area_inlineProgressionDimension + rightWidth;
					break;
				default:
					_start.x = _area.area_x + leftWidth;
					_end.x = _start.x + _area.area_inlineProgressionDimension - rightWidth - leftWidth;

					_start.y = _area.area_y - topWidth;
					_end.y = _area.area_y - _area.area_blockProgressionDimension + bottomWidth;
					break;
			}

			FilledRectangle bg = new FilledRectangle(rc, _start, _end, _traits.backgroundColor, prior);
			_borderBlock.add(bg);
		}
	
		/// <summary>
		/// Same as the four-argument version with column 0.
		/// </summary>
		public void createBackground(xslfo.renderer.RenderingContext rc, ObjectWithAttributes prioritySource, bool fillOnly)
		{
			createBackground(rc, prioritySource, fillOnly, 0);		  
		}
	
		private void addBackgroundImage(xslfo.renderer.RenderingContext rc, xslfo.properties.Property backgroundImageProp, int prior)
		{
			if (backgroundImageProp == null || backgroundImageProp.isNone())
			{
				return;
			}

			// background specific dpi
			int dpi = -1;
			// dpi stays -1 when image-resolution is absent or cannot be read as an integer.
			if (_source.hasProperty(Ids.IMAGE_RESOLUTION))
			{
				try
				{
					dpi = _source.get(Ids.IMAGE_RESOLUTION).getInteger();
				}
				catch (System.Exception) {}
			}
			
			string biqs = backgroundImageProp.getString(_source);
			string bi = biqs;

			// Group 1 takes an optional opening quote and the \1 backreference requires the same
			// closing quote, so url('a.png') captures a.png in group 2.
			RegexWrapper re = RegexFactory.make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
			if (!re.IsMatch(bi))
			{
				if( bi != null && !bi.StartsWith("url(") ) 
				{
					// A bare value such as a.png is wrapped as url(a.png) and matched again; if it
					// still fails, a warning is logged and nothing is drawn.
					bi = "url(" + bi + ")";
					if( !re.IsMatch( bi ) ) 
					{
						Logger.getLogger().warning("background image '" + biqs + "' cannot be parsed");
						return;
					}
				}
			}

			RegexResult res = re.execute(bi);
			string url = res.value(0, 2);

			LogicalImage image = _rc.getImage(url, dpi, null);
			// An image that cannot be loaded means no background image is drawn.
			if (image == null)
			{
				return;
			}

			xslfo.properties.Property xpos = _source.get(Ids.BACKGROUND_POSITION_HORIZONTAL);
			xslfo.properties.Property ypos = _source.get(Ids.BACKGROUND_POSITION_VERTICAL);
			xslfo.properties.Property repeat = _source.get(Ids.BACKGROUND_REPEAT);

			string xps = xpos.getString(_source);
			string yps = ypos.getString(_source);
			string repeats = repeat.getString(_source);

			int ix = image.getWidthMps();
			int iy = image.getHeightMps();

			int px = 0;
			int py = 0;

			// Keyword positions are measured inside the borders; for example, center with iw=4700
			// and ix=1000 gives px=2350-500=1850.
			int iw = _source.area_inlineProgressionDimension - leftWidth - rightWidth;
			int bh = _source.area_blockProgressionDimension - topWidth - bottomWidth;
			if ("left".Equals(xps) || "0%".Equals(xps))
			{
				px = 0;
			}
			else if ("center".Equals(xps) || "50%".Equals(xps))
			{
				px = (iw / 2) - (ix / 2);
			}
			else if ("right".Equals(xps))
			{
				px = iw - ix;
			}
			else
			{
				// some arbitrary percentage.  ex 20%
				int total = _source.area_inlineProgressionDimension - ix;
				// Any other value is evaluated against a temporary FOWord whose parent has
				// inline-progression-dimension set to total, the room left after the image; when
				// the image is at least as wide as the area, px stays 0.
				if (total > 0)
				{
					ObjectWithAttributes word = new FOWord(_rc, 0, _rc.getCurrentPage());
					ObjectWithAttributes parent = new FOWord(_rc, 0, _rc.getCurrentPage());
					word.setParent(parent);
					parent.area_inlineProgressionDimension = total;

					px = xpos.getMps(word);
				}
			}

			if ("top".Equals(yps) || "0%".Equals(yps))
			{
				py = 0;
			}
			else if ("center".Equals(yps) || "50%".Equals(yps))
			{
				py = (bh / 2) - (iy / 2);
			}
			else if ("bottom".Equals(yps))
			{
				py = bh - iy;
			}
			else
			{
				// some arbitrary percentage.  ex 20%
				int total = _source.area_blockProgressionDimension - iy;
				// Same temporary-parent method using the vertical room left over; when that is not
				// positive, py stays 0.
				if (total > 0)
				{
					ObjectWithAttributes word = new FOWord(_rc, 0, _rc.getCurrentPage());
					ObjectWithAttributes parent = new FOWord(_rc, 0, _rc.getCurrentPage());
					word.setParent(parent);
					parent.area_inlineProgressionDimension = total;

					py = ypos.getMps(word);
				}
			}

			// Tiling restarts from zero along the repeated axis and keeps the computed offset on
			// the other axis. A zero-sized image dimension stops after one tile.
			if ("repeat-y".Equals(repeats))
			{
				py = 0;
				// The loop is bounded by the full block-progression dimension; tiles that start
				// beyond it are never placed.
				while (py < _source.area_blockProgressionDimension)
				{
					putImage(rc, image, px + leftWidth, py + topWidth, prior);
					if (iy == 0) break;
					py += iy;
				}
			}
			else if ("repeat-x".Equals(repeats))
			{
				px = 0;
				while (px < _source.area_inlineProgressionDimension)
				{
					putImage(rc, image, px + leftWidth, py + topWidth, prior);
					if (ix == 0) break;
					px += ix;
				}
			}
			else if ("repeat".Equals(repeats))
			{
				// Tiles row by row, and each row restarts px at 0.
				py = 0;
				py = 0;
				while (py < _source.area_blockProgressionDimension)
				{
					px = 0;
					while (px < _source.area_inlineProgressionDimension)
					{
						putImage(rc, image, px + leftWidth, py + topWidth, prior);
						if (ix == 0) break;
						px += ix;
					}
					if (iy == 0) break;
					py += iy;
				}
			}
			else
			{
				// no-repeat, or any unrecognized value, places a single image at the computed
				// offset.
				putImage(rc, image, px + leftWidth, py + topWidth, prior);
			}
		}
	
		private void loadImage(string url, int dpi)
		{
			_rc.getImage(url, dpi, null);
		}

		/// <summary>
		/// The offsets are measured from the area's left and top edges, borders already included by
		/// the caller; they are converted to page coordinates with y decreasing downward.
		/// </summary>
		private void putImage(xslfo.renderer.RenderingContext rc, LogicalImage image, int offsetFromLeft, int offsetFromTop, int prior)
		{
			int tx = _source.area_x + offsetFromLeft;
			int ty = _source.area_y - offsetFromTop;

			// For example, offset -1200 with width 1000 ends at -200, so the tile lies wholly left
			// of the area and is skipped.
			if (offsetFromLeft + image.getWidthMps() < 0)
			{
				// cannot be seen.  inline to the left of border.
				return;
			}
			if (offsetFromLeft > _source.area_inlineProgressionDimension)
			{
				// can not be seen.  inline to the right of border
				return;
			}
		
			if (offsetFromTop + image.getHeightMps() < 0)
			{
				// can not be seen.  block up from the border
				return;
			}
			if (offsetFromTop > _source.area_blockProgressionDimension)
			{
				// can not be seen.  block down from border
				return;
			}



			ImageBlock area = new ImageBlock(rc);
			area.area_x = tx;
			// area_y is set to the image's bottom edge: top minus height.
			area.area_y = ty - image.getHeightMps();
			area.area_blockProgressionDimension = image.getHeightMps();
			area.area_inlineProgressionDimension = image.getWidthMps();
			// The priority passed in becomes the block's z-order.
			area.area_zOrder = prior;
			area.setScaledHeight(image.getHeightMps());
			area.setScaledWidth(image.getWidthMps());
			area.setImage((LogicalImage) image);
			
			// Clipping to the whole source rectangle trims any part of the tile that extends past
			// the area.
			ClipRect clip = new ClipRect();
			clip.width = _source.area_inlineProgressionDimension;
			clip.height = _source.area_blockProgressionDimension;
			clip.top = _source.area_y;
			clip.left = _source.area_x;

			area.setClippingArea(clip);

			_putBackgroundImagesHere.Add(area);
		}	
	}
}
