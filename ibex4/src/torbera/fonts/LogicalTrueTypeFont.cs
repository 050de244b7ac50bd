namespace torbera.fonts
{
	/// <summary>
	/// Represents TrueType fonts.
	/// </summary>
	internal abstract class LogicalTrueTypeFont:LogicalKernedFont
	{
		/// <summary> Accessor for the source TrueTypeFile object</summary>
		/// <returns> </returns>
		public TTFileInMemory getTTFile()
		{
			return source_;
		}

		/// <summary> Setter for the source TrueTypeFile object</summary>
		public void  setTTFFile(TTFileInMemory file)
		{
			this.source_ = file;
		}

		private TTFileInMemory source_;

        //personal setter for baseFont
		private string baseFont;
		/// <summary>
		/// Stored locally and returned by getBaseFont, overriding the base implementation.
		/// </summary>
		public virtual void  setBaseFont(string s)
		{
			baseFont = s;
		}
		
		public override string getBaseFont()
		{
			return baseFont;
		}
	}
}
