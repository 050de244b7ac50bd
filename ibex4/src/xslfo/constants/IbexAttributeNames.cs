namespace xslfo.constants
{
	/// <summary>
	/// Attribute names for Ibex extensions, as opposed to the element names above.
	/// </summary>
	internal class IbexAttributeNames
	{
		/// <summary>
		/// Used for determining if anti aliasing should be
		/// applied to a whole area.
		/// </summary>
		public const string ANTI_ALIAS = "ibex:anti-alias";
	}
}
