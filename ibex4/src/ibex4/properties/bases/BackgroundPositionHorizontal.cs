/*
 * Horizontal background position that turns the keywords left, center and right into percentages
 * before the length parse runs.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.renderer;


namespace ibex4.properties.bases
{
	internal abstract class BackgroundPositionHorizontal : TranslatedLengthPercentage 
	{
		/// <summary>
		/// Shared across all instances. For example, "center" becomes "50%".
		/// </summary>
		static GenericMap _word_to_percentage_map;
		
		static BackgroundPositionHorizontal()
		{
				_word_to_percentage_map = new GenericMap();
				_word_to_percentage_map["left"]="0%";
				_word_to_percentage_map["center"]="50%";
				_word_to_percentage_map["right"]="100%";	
		}
		
		protected override GenericMap getMap()
		{	
			return _word_to_percentage_map;
		}

		public BackgroundPositionHorizontal(RenderingContext rc) : base(rc)
		{
		}	
		
		/// <summary>
		/// Percentages refer to the dimension given by the refers argument.
		/// </summary>
		public BackgroundPositionHorizontal(RenderingContext rc, ePercentRefersTo refers) : base(rc)
		{
			setRefersTo(refers);
		}
		
	}
}
