using System;

using xslfo.interfaces;
using xslfo.logical;
using xslfo.properties;
using xslfo.renderer;


namespace xslfo.formattingobjects
{
	/// <summary>
	/// A float is a reference area whose placement depends on its strategy.
	/// </summary>
	internal class FOFloat:CompositeBlockWhichIsNotTextContainer,AReferenceArea
	{
		//The required Y position for this float (or 0 if not defined.
		//Currently not implemented.
		private FloatHandlingStrategy _strategy;
		private int _requiredY;

		public FOFloat(RenderingContext rc):base(rc)
		{
		}

		public void setStrategy(FloatHandlingStrategy strategy)
		{
			_strategy = strategy;
		}

		/// <summary>
		/// Used for positioning the float on pages.  Not implemented.
		/// </summary>
		public void setRequiredY(int y)
		{
			_requiredY = y;
		}

		/// <summary>
		/// Used for positioning the float on pages.  Not implemented.
		/// </summary>
		public int getRequiredY()
		{
			return _requiredY;
		}

		public FloatHandlingStrategy getStrategy()
		{
			return _strategy;
		}

		/// <summary>
		/// Get the maximum inline progression dimension of all direct children by
		/// querying the child for its ipd, and then findin the maximum value.
		/// </summary>
		/// <returns>The maximum IPD of all children</returns>
		public int calcMaxInlinePD()
		{
			// The result stays 0 if no child is a block container with an explicit
			// inline-progression-dimension.
			int result = 0;
			foreach (ACompositeChild child in getChildren())
			{
				if (child is FOBlockContainer)
				{
					FOBlockContainer blockContainer = (FOBlockContainer)child;
					if (blockContainer.hasProperty(PropertyConstants.INLINE_PROGRESSION_DIMENSION))
					{
						Property temp = blockContainer.get(PropertyConstants.INLINE_PROGRESSION_DIMENSION);
						if (temp is ACompoundProperty)
						{
							// The shown code gives no meaning for the key 283, so it is left as it
							// stands.
							temp = temp.get(283);
						}
						int ipdBC = temp.getMps(blockContainer);
						// Borders and padding are added, so the value is the outer width: e.g. a
						// 100000 ipd with 5000 each side gives 110000.
						ipdBC += blockContainer.amountOfBordersAndPaddingInline();
						result = Math.Max(result, ipdBC);
					}
				}
			}
			return result;
		}
	}
}
