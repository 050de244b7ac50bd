/*
 * Keeps kerning adjustments for code pairs 0 to 255 in a flat 256 by 256 short table indexed as c1
 * * 256 + c2; pairs outside that range read as zero and are dropped when set.
 */
namespace ibex4.fonts
{
	/// <summary>
	/// Summary description for LogicalKernedFont.
	/// </summary>
	abstract class LogicalKernedFont : LogicalFont
	{
		private const int MAX_VALUE = 256; // 255 is max as dealing with
					  // bytes
   protected short[] kerningData = new short[MAX_VALUE*MAX_VALUE];
		
		public override int getKerningX(int c1, int c2)
		{
			if ( c1 < 0 || c1 >= MAX_VALUE  || c2 < 0 || c2 >= MAX_VALUE ) return 0;
			return kerningData[c1*MAX_VALUE+c2];
		}
		
		public   void setKerningX(int c1, int c2, int adjustment)
		{
			if ( c1 < 0 || c1 >= MAX_VALUE  || c2 < 0 || c2 >= MAX_VALUE ) return;
			kerningData[c1*MAX_VALUE+c2] = (short) adjustment;
		}
		
	}
}
