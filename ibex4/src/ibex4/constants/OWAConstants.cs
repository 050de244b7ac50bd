namespace ibex4.constants
{
	/// <summary>
	/// Summary description for OWAConstants.
	/// </summary>
	internal abstract class OWAConstants
	{
		public const int DONT_USE_RELATIVE_ID = -1;	
	
		protected OWAConstants()
		{
		}
	}
}
