/*
 * Holds unit conversion factors based on millipoints, 1000 to a point, with float twins of several
 * constants, and converts whole millimetres to millipoints.
 */
using System;

namespace ibex4.utils
{
	internal class Converter
	{						 
		// Converting millipoints to points etc.
		public const double PX_TO_MPS    = 800f;
		public const float  PX_TO_MPSf    = 800f;
		public const int    PC_TO_MPS    = 12 * 1000;
		public const int    PC_TO_PT     = 12;
		public const float  PC_TO_MPSf    = 12 * 1000;
		public const int    PTS_TO_MPS    = 1000;
		public const float  MPS_TO_TWIPSf = 2f/100f;
		public const float  PTS_TO_MPSf   = 1000f;
		public const float  fPTS_TO_MPS   = 1000f;
		public const float  PTS_TO_CMf    = 0.035277776f;
		/// <summary>
		/// 72 points to the inch, so 72000 millipoints.
		/// </summary>
		public const int    INCHES_TO_MPS = 1000 * 72;
		public const float  IN_TO_CMf     = 2.54f;
		public const float  IN_TO_PTSf	  = 72f;
	
		public const float  PTS_TO_IN     = 0.013888889f;
		public const float  MM_TO_PTS     = 2.834467f;
		public const float  MM_TO_MPS     = 2.834467f * PTS_TO_MPSf;
		public const float  CM_TO_MPS     = 10f * MM_TO_MPS;
		public const float  CM_TO_PTS     = 10f * MM_TO_PTS;
		public const float  MPS_TO_CM     = 0.00003528f;
		public const float  MPS_TO_PTS    = 1/1000f;
		public const float  MM_TO_MPSf    = 2.834467f * PTS_TO_MPSf;
		
		/// <summary>
		/// Truncates toward zero: 10 mm is 10 * 2834.467 = 28344.67, giving 28344 millipoints.
		/// </summary>
		public static int mmToMps( int mm )
		{
			return ( int ) ( mm*MM_TO_MPSf );
		}
	}
}
