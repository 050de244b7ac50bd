/*
 * Unit conversion factors, with an integer unit of 1000 per point as the common base. An inch is
 * 72 points (72000 units) and a pica is 12 points (12000). At 96 pixels per inch, a pixel is 72000
 * / 96 = 750 units.
 */
namespace ibex4.utils
{
	/// <summary>
	/// Summary description for ConverterUtil.
	/// </summary>
	class ConverterUtil
	{


        public const int PTS_TO_MPS = 1000;
        public const float PTS_TO_MPSf = 1000;
        public const float PIXELS_PER_INCH = 96.0f;
        public const float PX_TO_MPS = 750;
        public const float PX_TO_MPSf = 750;
        public const float PTS_TO_PX = 1.3333334f;
        public const float MPS_TO_PX = 1.0f/750.0f;
        public const int PC_TO_MPS = 12000;
        public const int PC_TO_PT = 12;
        public const float PT_TO_PC = 1.0f / PC_TO_PT;
        public const float PC_TO_MPSf = 12000;
        /// <summary>
        /// 20 twips per point over 1000 units per point gives 0.02.
        /// </summary>
        public const float MPS_TO_TWIPSf = 0.02f;
        public const float PTS_TO_CMf = 0.035277776f;
        public const int INCHES_TO_MPS = 72000;

        public const float IN_TO_CMf = 2.54f;
        public const float IN_TO_PTSf = 72;
        public const int IN_TO_PTS = 72;

        public const float PTS_TO_IN = 1.0f / 72.0f;

        /// <summary>
        /// Multiplies by the same factor as MM_TO_MPS and truncates toward zero: 10 mm gives
        /// (int)28344.67 = 28344.
        /// </summary>
        public static int mmToMps(int mm)
        {
            return (int)(mm*2834.467f);
        }


        public const float MM_TO_PTS = 2.834467f;

        public const float MM_TO_MPS = 2834.467f;

        public const float CM_TO_MPS = 28344.67f;
        public const float CM_TO_PTS = 28.34467f;

        public const float MPS_TO_CM = 0.00003528f;
        public const float MPS_TO_PTS =  0.001f;

        public const float MM_TO_MPSf = 2834.467f;
    }
}
