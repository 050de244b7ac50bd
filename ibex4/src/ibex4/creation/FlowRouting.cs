namespace ibex4.creation
{
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.formattingobjects;
	using ibex4.intermediateformat;
	using ibex4.reading.ps;
	using ibex4.regions;

	
	
	/* A flowrouting is a collection of regions, which maps a flow in the intermediate format or static-content */
	/* to a collection of regions on the output format */
	/* It is related to the fo:flow-map element.*/
	
	class FlowRouting
	{
		
		GenericList _regionNames = new GenericList();
		public MapOfRegionsOnCurrentPage _mapOfRegionsOnCurrentPage = new MapOfRegionsOnCurrentPage();
		
		public GenericList flowHeaders = new GenericList();

		public MapOfRegionsOnCurrentPage getMapOfRegionsOnCurrentPage()
		{
			return _mapOfRegionsOnCurrentPage;
		}

		public void addRegionName (string name)
		{
			_regionNames.push_back (name);
		}
		
		public GenericList getRegionNames()
		{
			return _regionNames;
		}

		MultiFlowReader _multiFlowReader;

		public MultiFlowReader getMultiFlowReader()
		{
			return _multiFlowReader;
		}

		/// <summary>
		/// False when no reader has been set up, or no flow has been read yet, or the flow is
		/// empty.
		/// </summary>
		public bool anyBlocks()
		{

			if (_multiFlowReader == null) {
				return false;
			}

			AbstractFlowOrStaticContent flow =  _multiFlowReader.getFlow();

			if (flow == null) {
				return false;
			}

			return (! flow.empty());

		}

		public eFlowRoutingType type;

		/// <summary>
		/// The type is fo_flow if any header names a known flow, and otherwise fo_static_content,
		/// which includes the case with no headers.
		/// </summary>
		public void setTypeFromChildren (GenericList flowNames, GenericList staticContentNames)
		{
	   		int flows = 0;
			int static_contents = 0;

			// set the type from the children present
			foreach(IntermediateFormatHeader header in flowHeaders)
			{
				if (header.flowName != null && flowNames.Contains (header.flowName))
				{
					flows++;
				}
				else	if (staticContentNames != null && staticContentNames.Contains (header.flowName))
				{
					static_contents++;
				}
			}

			if (flows > 0) {
				type =  eFlowRoutingType.fo_flow;
				return;
			}

			type =  eFlowRoutingType.fo_static_content;

		}

		/// <summary>
		/// Throws when initialiseReader has not been called yet.
		/// </summary>
		public FlowReader getReaderForCurrentFlow()
		{
			return _multiFlowReader.getReader();
		}
	
	   // check that all flows are the same type.

	   public void checkAllChildrenAreOneType (GenericList flowNames, GenericList staticContentNames)
		{
			
	   		int flows = 0;
			int static_contents = 0;

			// set the type from the children present
			foreach(IntermediateFormatHeader header in flowHeaders)
			{
				if (header.flowName != null && flowNames.Contains (header.flowName))
				{
					flows++;
				}
				else	if (staticContentNames != null && staticContentNames.Contains (header.flowName))
				{
					static_contents++;
				}
			}

			// Throws when the headers mix fo:flow names and static-content names. The message
			// lists all flow names and region names, joined with commas.
			if (flows != 0 && static_contents != 0)
			{
				System.Text.StringBuilder message = new System.Text.StringBuilder();
				message.Append("  mapping flow(s) [");

				foreach(IntermediateFormatHeader header in flowHeaders)
				{
					if (message[message.Length - 1] != '[') {
						message.Append (",");
					}
						message.Append(header.flowName);

				}

				message.Append ("] to region(s) [");

				foreach (string regName in _regionNames) {

					if (message[message.Length-1] != '[')
					{
						message.Append(",");
					}
					message.Append(regName);
				}
				message.Append ("]");

				throw new System.Exception ("fo:page-sequence flow map includes flows which are both fo:flow and static-content, which " +
					" is an error, see spec 6.4.24. " + message.ToString());
				
			}

		}

		// fills the map with the regions on the page whose names are routed to by this flow routing
		public void calculateWhichRegionsAreOnCurrentPage (GenericList allRegionsOnPage)
		{
			// Cleared first so that regions from the previous page do not stay in the map.
			_mapOfRegionsOnCurrentPage.Clear();

			foreach (string regName in _regionNames)
			{
				foreach (FORegion region in allRegionsOnPage)
				{
					string name = region.getName();
					if (regName.Equals (name))
					{
						// Keyed by region name, so two regions on a page with the same name leave
						// only the last one found.
						_mapOfRegionsOnCurrentPage[name] = region;
					}
				}
			}
		}

		public void initialiseReader (bool forStaticContent)
		{
			_multiFlowReader = new MultiFlowReader (this, forStaticContent);
		}				
		
		public void close()
		{
			if (_multiFlowReader != null)
			{
				_multiFlowReader.close();
			}
		}

		public GenericList getFlowNames()
		{
			GenericList names = new GenericList();

			// the multi flow reader uses a distinct iterator for each flow, they also need a completely seperate
			// content iterator.  We need also to control for each flow whether it represents a fo:flow or
			// an fo:static content flow (which cant be discovered from the name) so we've chosen
			// to make each iterator separate.
			if (!GenericList.empty (flowHeaders))
			{
				foreach(IntermediateFormatHeader header in flowHeaders)
				{
					names.push_back (header.flowName);
				}
			}
			return names;
		}


	
		public FlowRouting ()
		{
		}

	}
	
}
