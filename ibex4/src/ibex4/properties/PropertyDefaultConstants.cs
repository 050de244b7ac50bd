namespace ibex4.properties
{
	
	
	
	
	
	/*
	 * This is more of a storage class for property default types than a real
	 * PropertyDefaultConstant 
	 */
	abstract class PropertyDefaultConstants
	{
		
		/// <summary>
		/// Font size in points used when none is given.
		/// </summary>
		public const float DEFAULT_FONT_SIZE_PTS = 12.0f;
					
		protected PropertyDefaultConstants() 
		{
		}

	}
}
