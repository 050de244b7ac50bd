namespace torbera.fonts
{
	/// <summary>
	/// Encoding stuff.
	/// </summary>
	internal class Encoding
	{
		/// <summary>
		/// This class declares no fields, so construction does nothing.
		/// </summary>
		public Encoding()
		{
		}
	}

}
