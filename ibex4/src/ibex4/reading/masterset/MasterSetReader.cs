using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.renderer;

namespace ibex4.reading.masterset
{
	/// <summary>
	/// Reads fo:layout-master-set: the simple page masters with their regions, and the page
	/// sequence masters with their sub-sequences. The masters end up in the rendering context's
	/// layout master set, where the assembler looks them up by name.
	/// </summary>
	internal class MasterSetReader : XMLEventReader
	{
		public MasterSetReader() : base()
		{
			_eventMap.Add("layout-master-set", new LayoutMasterSetEventHandler());
			_eventMap.Add("simple-page-master", new SimplePageMasterEventHandler());
			// Static regions fill the page master slots 0 to 3; body regions are kept in a list
			// (slot -1), so a page master can have several.
			_eventMap.Add("region-before", new RegionEventHandler(RegionNames.XSL_REGION_BEFORE, 0));
			_eventMap.Add("region-after", new RegionEventHandler(RegionNames.XSL_REGION_AFTER, 1));
			_eventMap.Add("region-start", new RegionEventHandler(RegionNames.XSL_REGION_START, 2));
			_eventMap.Add("region-end", new RegionEventHandler(RegionNames.XSL_REGION_END, 3));
			_eventMap.Add("region-body", new RegionEventHandler(RegionNames.XSL_REGION_BODY, -1));
			// The extension regions of a body stand inside its fo:region-body.
			_eventMap.Add(ElementNames.EXTENSION_REGION_START, new ExtensionRegionEventHandler(true));
			_eventMap.Add(ElementNames.EXTENSION_REGION_END, new ExtensionRegionEventHandler(false));
			_eventMap.Add("page-sequence-master", new PageSequenceMasterEventHandler());
			_eventMap.Add("single-page-master-reference", new SubsequenceEventHandler());
			_eventMap.Add("repeatable-page-master-reference", new SubsequenceEventHandler());
			_eventMap.Add("repeatable-page-master-alternatives", new SubsequenceEventHandler());
			_eventMap.Add("conditional-page-master-reference", new ConditionalPageMasterReferenceEventHandler());
			FlowMapEventHandler flow_maps = new FlowMapEventHandler();
			_eventMap.Add("flow-map", flow_maps);
			_eventMap.Add("flow-assignment", flow_maps);
			_eventMap.Add("flow-source-list", flow_maps);
			_eventMap.Add("flow-target-list", flow_maps);
			_eventMap.Add("flow-name-specifier", flow_maps);
			_eventMap.Add("region-name-specifier", flow_maps);
		}

		protected override IFIterator getIterator(IntermediateFormat iform)
		{
			return iform.getLayoutMasterSetIterator();
		}
	}
}
