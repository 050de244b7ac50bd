/*
 * An inline placer that uses the bidi-override placer behaviour instead of the inline one.
 */
namespace ibex4.layout
{
	/// <summary>Summary description for BidiOverridePlacer.</summary>
	internal class BidiOverridePlacer : InlinePlacer
	{
		public BidiOverridePlacer() : base( Behaviours.bidi_override )
		{
		}
	}
}
