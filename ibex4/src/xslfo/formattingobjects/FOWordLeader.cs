using System;
using xslfo.layout;
using xslfo.renderer;
using xslfo.utils;
using xslfo.constants;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.properties.generated;
using xslfo.contrib.hyphen;
using torbera;
using torbera.interfaces;
using torbera.logical;


namespace xslfo.formattingobjects
{
	/**
	 * For leaders, assume area-inlineprogressiondimension will not go left
	 * from initial value given.
	 * From the spec, section 7.18.3:
	 * The flow rectangle into which the leader writing-mode is placed is the
	 * same flow rectangle for the line of text on which the leader is to be placed.
	 */
	internal class FOWordLeader : FOWord , IShrinkableWidth , IPDFWritable
	{
		public int _amountOfDeferrementAdjustmentX;
		public int _containingReferAreaStartEdge;
		public bool _containingReferAreaStartEdgeSet;
		private int _calculatedMaxWidth;
		private int _leadingAlignmentOffset;
		private eLeaderStyle _style = eLeaderStyle.unknown;

		public FOWordLeader(RenderingContext rc , float fontSize , LogicalPage page) : base(rc , fontSize , page)
		{
		}

		//--------------------------------------------------------
		// Specify the edge of the containing reference area. Used
		// when discovering location relative whether and offset is
		// relative to current-... etc.
		//
		public void setContainingRefAreaStartEdge(int x)
		{
			_containingReferAreaStartEdge = x;
			_containingReferAreaStartEdgeSet = true;
		}

		public void setDeferrmentAdjustment(int adjustment)
		{
			// negative value expected
			_amountOfDeferrementAdjustmentX = adjustment;
		}
		
		public eLeaderStyle getStyle()
		{
			// The style is worked out once and cached; unknown marks that no lookup has happened
			// yet.
			if (_style == eLeaderStyle.unknown)
			{
				// Property 149 picks the pattern and 152 the rule style, and only rule uses the
				// style; anything unrecognised becomes solid.
				string s1 = (string) (@get((short)149).getString(this));
				string s2 = (string) (@get((short)152).getString(this));

				_style = eLeaderStyle.solid;
				if ("rule".Equals(s1))
				{
					if ("dotted".Equals(s2))
					{
						_style = eLeaderStyle.dots;
					}
					else if ("dashed".Equals(s2))
					{
						_style = eLeaderStyle.dashes;
					}
					else if ("double".Equals(s2))
					{
						_style = eLeaderStyle.double_line;
					}
					else
					{
						_style = eLeaderStyle.solid;
					}
				}
				else if ("dots".Equals(s1))
				{
					_style = eLeaderStyle.dots;
				}
				else if ("space".Equals(s1))
				{
					_style = eLeaderStyle.space;
				}
			}
			return _style;
		}

		public override eHeightSource getHeightSource()
		{
			// 5.4.1 says the leader pattern "rule" means use normal "content" ie;
			// just use font size. That this appears to override XSLT "min-height"
			// and "height" values can have odd results and is ignored. 

			string s1 = (string) (@get((short)149).getString(this));
			if ("use-content".Equals(s1))
			{
				return eHeightSource.font_size;
			}

			return eHeightSource.font_size;

		}

		public override bool isWhiteSpace()
		{
			return false;
		}

		public override void calculateWidth(RenderingContext rc , FOWord previousOnLine)
		{
			LeaderLengthProperty llp = (LeaderLengthProperty) (get((short)151));

			int leaderlen = llp.get(283).getMps(this);

			//use declared length if less than current width
			if (_calculatedMaxWidth == 0 || _calculatedMaxWidth > leaderlen)
			{
				area_inlineProgressionDimension = leaderlen;
			}
		}

		// Force word to consume all available width.
		public override int recalculateWidth()
		{
			return area_inlineProgressionDimension;
		}

		/// <summary>
		/// The extra width is stored as a leading offset and added to the width so the leader
		/// absorbs alignment space.
		/// </summary>
		public override int expandFirstCharBy(int increase)
		{
			_leadingAlignmentOffset = increase;
			area_inlineProgressionDimension += increase;
			return increase; 
		}

		public XY getStart()
		{
			XY xy = new XY();
			// When the baseline runs along x, the start point takes the baseline for x and the
			// area position for y.
			if (textarea_controllingBaselineIsX)
			{
				xy.x = area_baseline;
				xy.y = area_y;
			}
			else
			{
				xy.x = area_x;
				xy.y = area_baseline;
			}

			return xy;
		}

		public override int recalculateBlockProgressionDimension()
		{
			area_blockProgressionDimension = get((short)111).get(283).getMps(this);
			return area_blockProgressionDimension;
		}

		public void reduceWidthTo(int mps, bool force)
		{
			// Shrinking sets both widths and records the value as the maximum, so later width
			// calculation keeps it.
			area_content_inlineProgressionDimension = area_inlineProgressionDimension = mps;
			_calculatedMaxWidth = mps;
		}

		public void setCalculateMaxWidth(int mps)
		{
			_calculatedMaxWidth = mps;
		}

		public int getCalculatedMaxWidth()
		{
			return _calculatedMaxWidth;
		}

		public override bool isAWordWhichIsNotText()
		{
			// Only a solid rule is reported as non-text; dots, dashes and space are drawn as
			// pattern text.
			if (getStyle() == eLeaderStyle.solid)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public override IPDFWriter getWriter()
		{
			return new xslfo.destinations.pdf.writers.PDFFOLeaderWordWriter();
		}
	}
}
