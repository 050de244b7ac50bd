namespace ibex4.creation
{
	using ibex4.collections;

	
	
	// A map of regions keyed by region-name -> Region
	// this doesn't clear when pages are closed, make sure it is reinitalised, otherwise it will link to the regions on the old page.
	class MapOfRegionsOnCurrentPage : GenericMap
	{
		public MapOfRegionsOnCurrentPage()
			: base()
        {
			
        }
	}
}
