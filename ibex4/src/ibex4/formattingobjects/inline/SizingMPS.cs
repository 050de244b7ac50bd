namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Min, Max and Optimum. Regardless of what methods eg "...width" have been called
	/// MPS can be used for height or width management
	/// </summary>
	class SizingMPS
	{
		public int min;
		public int max;
		public int optimum;
		public int raw_value;

		/// <summary>
		/// Defaults to 0, 0 and unbounded, so there is no limit until set; raw_value is left at 0.
		/// </summary>
		public SizingMPS()
		{
			this.min = 0;
			this.optimum = 0;
			this.max = int.MaxValue;
		}

		/// <summary>
		/// Fixes the size: min, optimum and max all equal mps.
		/// </summary>
		public void setAll(int mps)
		{
			this.min = this.optimum = this.max = mps;
		}
	}
	class SizingMPS_Width : SizingMPS
	{
		public SizingMPS_Width() : base()
		{
		}
	}

	class SizingMPS_Height : SizingMPS
	{
		public SizingMPS_Height() : base()
		{
		}
	}

}
