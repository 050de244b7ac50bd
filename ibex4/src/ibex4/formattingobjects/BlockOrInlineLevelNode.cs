using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.constants;
using ibex4.utils.columnwidthcalcs;
using ibex4.properties;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Abstract class which represents all the things that can go inside flows,
	/// regardless of whether they are rendered on parent lines, or in their own block of
	/// their parent.  Nominally it provides a place to put methods for getting/setting the
	/// text align and growing and shrinking properties, but its main use is to provide an 
	/// easy way to enforce that strings cannot go inside an fo tree.
	/// </summary>
	internal abstract class BlockOrInlineLevelNode : FormattingObject
	{
		/// <summary>
		/// These flags are set from outside by the parent through setIsLastChild and
		/// setIsFirstChild; nothing in this class derives them.
		/// </summary>
		private bool _is_last_child;     
		private bool _is_first_child;    
		

		/// <summary>
		/// Cache for getBlockProgressionDimensionLimit. Once the flag is set, later height property
		/// changes are not seen.
		/// </summary>
		bool _block_p_d_limit_set;
		int _block_p_d_limit;
		

		public BlockOrInlineLevelNode(RenderingContext rc) : base(rc) { }

		public override Object Clone() 
		{
			BlockOrInlineLevelNode bilTemp;
			bilTemp = (BlockOrInlineLevelNode) base.Clone();
			return bilTemp;
		}

		

		public virtual void preprocessingBeforeCalculatingIndents(RenderingContext rc) {}

		public void setIsLastChild (bool last)
		{
			_is_last_child = last;
		}

		public void setIsFirstChild (bool first)
		{
			_is_first_child = first;
		}

		public bool getIsLastChild()
		{
			return _is_last_child;
		}

		public bool getIsFirstChild()
		{
			return _is_first_child;
		}

		/// <summary>
		/// when positioning headers/footers in paginated mode with a region whose height is greater,
		/// the header may have height:100% and we don't want to expand it to fill the region
		/// use this method to get its height setting.
		/// Note this is a bit of a hack to restrict it to this one usage only - for example when enclosing a paginated
		/// header in an fo:block-container with height == region height. - but there seems to be no alternative to this
		/// brittle IsAMarginalStaticContent check otherwise. 
		/// </summary>
		public int getBlockProgressionDimensionLimit()
		{
			if (_block_p_d_limit_set)
			{
				return _block_p_d_limit;
			}
			else
			{
				// int.MaxValue means no limit. It is the result when height does not apply, is
				// auto, or the table height algorithms are in use.
				_block_p_d_limit = int.MaxValue;
				// This early return leaves the flag unset, so the height check runs again on every
				// call for such elements.
				if (!getHeightPropertyAppliesToThisElement())
				{
					return _block_p_d_limit;
				}
				if (getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
				{
					Property height = get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);
					if (!height.getIsAuto(this)&&!getApplyTableHeightAlgorithms())
					{
						// For example, height="100pt" gives 100000, since lengths are in
						// millipoints (space_before/1000 gives points elsewhere).
						_block_p_d_limit = height.getMps(this, 0); // 0 = block progression direction
					}
				}
				_block_p_d_limit_set = true;
				return _block_p_d_limit;
			}

		}

		public bool getDiscardOverflow(RenderingContext rc)
		{
			// The rendering setting gives the default, but overflow="hidden" on the element always
			// forces discarding, even when overflow is visible globally.
			bool discardOverflow = !rc.Settings.OverflowIsVisible;
			if (getHasProperty(Ids.OVERFLOW))
			{
				String overflow = get(Ids.OVERFLOW).getString(this);
				if("hidden".Equals(overflow))
				{
					discardOverflow = true;
				}
			}
			return discardOverflow;
		}

		public virtual bool getMakesMarks() { return true; }

		/// <summary>
		/// The number of columns the span property asks for: 1 for none, int.MaxValue for all.
		/// </summary>
		public int getSpan()
		{
			if (!getHasProperty(Ids.SPAN))
			{
				return 1;
			}
			String prop = get(Ids.SPAN).getSpecifiedWithUnits();
			if ("all".Equals(prop))
			{
				return int.MaxValue;
			}
			if ("none".Equals(prop))
			{
				return 1;
			}
			return Math.Max(1, IntHelper.intFromString(prop));
		}

		/// <summary>
		/// Only the elements whose height property applies override this; for the rest
		/// getBlockProgressionDimensionLimit gives no limit.
		/// </summary>
		public virtual bool getHeightPropertyAppliesToThisElement() { return false; }

		/// <summary>
		/// Tables, rows and cells use the table height rules, so their height is no limit here.
		/// </summary>
		protected virtual bool getApplyTableHeightAlgorithms() { return false; }

		/// <summary>
		/// The extra cost of ending a page after this element; only table bodies and rows add one.
		/// </summary>
		public virtual int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part) { return 0; }

		/// <summary>
		/// Only the optimum component of inline-progression-dimension counts here. A minimum given
		/// on its own is not recorded in data.
		/// </summary>
		protected bool checkForSpecifiedWidths(AutoData data)
		{
			Property opt_prop = null;
			if (getHasProperty(Ids.INLINE_PROGRESSION_DIMENSION)
				// Get it from the optimum
				) 
				opt_prop = get(Ids.INLINE_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);
			bool specified = false;
			if (opt_prop != null&&!opt_prop.getIsAuto(this))
			{
				data.minimum_width_specified = opt_prop.getMps(this);
				specified = true;
			}
			return specified;
		}

		public AutoData getCalculateAutoData(RenderingContext rc, int depth)
		{
			// Traits must be calculated before the width work in getCalculateAutoDataImpl, because
			// that code reads them.
			calcTraits(); // all objects really ought to do this, but in practice we only
			// need it for auto width calcs, which these delegate to.
			return getCalculateAutoDataImpl(rc, depth);
		}
		
		/// <summary>
		/// A null result means this node gives no auto-width data.
		/// </summary>
		public virtual AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			return null;
		}

		public virtual bool getCanCalculateOwnWidthFromColumns()
		{
			return false;
		}

		public virtual int getOwnWidthFromColumns()
		{
			return 0;
		}

		public virtual bool getCanCalculateOwnWidthFromSpan()
		{
			return false;
		}

		public virtual int getOwnWidthFromSpan(int current_column_number_zerobased, AreaStack stack)
		{
			return 0;
		}

		protected virtual bool getIsAValidChild(Object possible)
		{
			return true;
		}

		/// <summary>
		/// True if any of keep-together, keep-with-next or keep-with-previous is present, whatever
		/// its value, auto included.
		/// </summary>
		public bool getHasAnyKeepAttributes()
		{
			short[] props =
				new short[] {Ids.KEEP_TOGETHER,
								Ids.KEEP_WITH_NEXT,
								Ids.KEEP_WITH_PREVIOUS};
			for (int i = 0; i < props.Length; i++)
			{
				if (getHasProperty(props[i]))
				{
					return true;
				}
			}
			return false;
		}
	}
}
