/*
 * Reads the table border model of a formatting object. It reports whether border-collapse is
 * "separate" and, through the border-separation property, gives the separation in the block and
 * inline progression directions as values returned by getMps.
 */
namespace ibex4.utils.helpers
{
	using System;
	using ibex4.constants;
	using ibex4.formattingobjects;
	using ibex4.logical;
	using ibex4.properties.generated;

	internal class SeparationHelper 
	{
		/// <summary>
		/// prevent this class from being instantiated
		/// </summary>
		private SeparationHelper()
		{
		}

		/// <summary>
		/// Only the exact string "separate" counts. Any other value, including null, makes
		/// getIsCollapse true.
		/// </summary>
		public static bool getIsSeparate(ObjectWithAttributes source)
		{
            // The comparison is case-sensitive, so "Separate" counts as collapse.
            string type = source.get(Ids.BORDER_COLLAPSE).getString(source);
			if ("separate".Equals(type))
			{
				return true;
			}
			return false;
		}
		
		public static bool getIsCollapse(ObjectWithAttributes source)
		{
			return getIsSeparate(source) == false;
		}  
		
		public static int getBlockProgressionDimension(ObjectWithAttributes source)
		{
			// The cast throws InvalidCastException if the BORDER_SEPARATION property is not a
			// BorderSeparationProperty.
			BorderSeparationProperty dims = (BorderSeparationProperty)source.get(Ids.BORDER_SEPARATION);
			return dims.get(Ids.BLOCK_PROGRESSION_DIRECTION).getMps(source);
		}
		
		public static int getInlineProgressionDimension(ObjectWithAttributes source)
		{
			BorderSeparationProperty dims = (BorderSeparationProperty)source.get(Ids.BORDER_SEPARATION);
            ibex4.properties.Property ipd = dims.get(Ids.INLINE_PROGRESSION_DIRECTION);
			return ipd.getMps(source);
		}
	}
}
