using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.masters;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.reading.masterset
{
	/// <summary>
	/// fo:simple-page-master: registered in the layout master set under its master-name and pushed,
	/// so that its regions find it.
	/// </summary>
	class SimplePageMasterEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			string name = ev.attrs.getString("master-name");
			if (StringHelper.empty(name))
			{
				throw new IbexException(ev.context.getXMLLocation() + " fo:simple-page-master is missing master-name");
			}
			FOSimplePageMaster page = new FOSimplePageMaster(rc, name);
			page.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			rc.getLayoutMasterSet().addPageMaster(page);
			ev.context.push(page);
		}
	}

	/// <summary>
	/// fo:region-*: a region template added to the simple page master on top of the stack. A
	/// region without region-name gets the standard name of its kind.
	/// </summary>
	class RegionEventHandler : XMLEventHandler
	{
		private string _default_name;
		private int _index;

		public RegionEventHandler(string default_name, int index)
		{
			_default_name = default_name;
			_index = index;
		}

		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			ObjectWithAttributes o = ev.context.peek();
			if (!(o is FOSimplePageMaster))
			{
				throw new IbexException(ev.context.getXMLLocation() + " found region-* element not inside a fo:simple-page-master element");
			}
			GenericMap attrs = ev.attrs;
			if (StringHelper.empty(attrs.getString("region-name")))
			{
				// A copy is changed, so the iterator's attribute map is left as read.
				attrs = new GenericMap(attrs);
				attrs.setString("region-name", _default_name);
			}
			RegionTemplateInPageMaster region = new RegionTemplateInPageMaster(rc);
			region.setProperties_ZOrder_Parent(attrs, ev.context, true);
			((FOSimplePageMaster)o).addRegion(_index, region);
			ev.context.push(region);
		}
	}

	/// <summary>
	/// extension-region-start and extension-region-end: a region template set as the start or end
	/// extension of the region template (the fo:region-body) on top of the stack.
	/// </summary>
	class ExtensionRegionEventHandler : XMLEventHandler
	{
		private bool _start;

		public ExtensionRegionEventHandler(bool start)
		{
			_start = start;
		}

		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			ObjectWithAttributes o = ev.context.peek();
			if (!(o is RegionTemplateInPageMaster))
			{
				throw new IbexException(ev.context.getXMLLocation() + " found fo:" + ev.iterator.getName() + " not inside a fo:region-body element");
			}
			RegionTemplateInPageMaster region = new RegionTemplateInPageMaster(rc);
			region.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			if (_start)
			{
				((RegionTemplateInPageMaster)o).setExtensionRegionStartTemplate(region);
			}
			else
			{
				((RegionTemplateInPageMaster)o).setExtensionRegionEndTemplate(region);
			}
			ev.context.push(region);
		}
	}

	/// <summary>
	/// fo:page-sequence-master: registered in the layout master set and pushed, so that its
	/// sub-sequences find it.
	/// </summary>
	class PageSequenceMasterEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			string name = ev.attrs.getString("master-name");
			if (StringHelper.empty(name))
			{
				throw new IbexException(ev.context.getXMLLocation() + " fo:page-sequence-master is missing master-name");
			}
			FOPageSequenceMaster master = new FOPageSequenceMaster(rc, name);
			master.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			rc.getLayoutMasterSet().addPageMaster(master);
			ev.context.push(master);
		}
	}

	/// <summary>
	/// The three sub-sequence elements of a page sequence master, each added to the page sequence
	/// master on top of the stack.
	/// </summary>
	class SubsequenceEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			string name = ev.iterator.getName();
			ObjectWithAttributes o = ev.context.peek();
			if (!(o is FOPageSequenceMaster))
			{
				throw new IbexException(ev.context.getXMLLocation() + " found fo:" + name + " not inside a fo:page-sequence-master element");
			}
			Subsequence seq;
			if ("single-page-master-reference".Equals(name))
			{
				seq = new FOSinglePageMasterReference(rc);
			}
			else if ("repeatable-page-master-reference".Equals(name))
			{
				seq = new FORepeatablePageMasterReference(rc);
			}
			else
			{
				seq = new FORepeatablePageMasterAlternatives(rc);
			}
			seq.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			((FOPageSequenceMaster)o).addSubsequence(seq);
			ev.context.push(seq);
		}
	}

	/// <summary>
	/// fo:conditional-page-master-reference, which only stands inside
	/// fo:repeatable-page-master-alternatives.
	/// </summary>
	class ConditionalPageMasterReferenceEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			if (StringHelper.empty(ev.attrs.getString("master-reference")))
			{
				throw new IbexException(ev.context.getXMLLocation() + " fo:conditional-page-master-reference is missing master-reference");
			}
			ObjectWithAttributes o = ev.context.peek();
			if (!(o is FORepeatablePageMasterAlternatives))
			{
				throw new IbexException(ev.context.getXMLLocation() + " found fo:conditional-page-master-reference not contained in a fo:repeatable-page-master-alternatives");
			}
			ConditionalPageMasterReference r = new ConditionalPageMasterReference(rc);
			r.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			((FORepeatablePageMasterAlternatives)o).add(r);
			ev.context.push(r);
		}
	}
}

namespace ibex4.reading.masterset
{
	using ibex4.exceptions;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.flowmaps;
	using ibex4.logical;
	using ibex4.renderer;

	/// <summary>
	/// fo:flow-map and its parts. Each part is attached to the part above it on the stack; the
	/// flow map itself is registered in the layout master set under its flow-map-name.
	/// </summary>
	class FlowMapEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			string name = ev.iterator.getName();
			ObjectWithAttributes parent = ev.context.peek();
			ObjectWithAttributes part;
			if ("flow-map".Equals(name))
			{
				FOFlowMap map = new FOFlowMap(rc);
				map.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				rc.getLayoutMasterSet().addFlowMap(map);
				part = map;
			}
			else if ("flow-assignment".Equals(name) && parent is FOFlowMap)
			{
				FOFlowAssignment assignment = new FOFlowAssignment(rc);
				assignment.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				((FOFlowMap)parent).push_back(assignment);
				part = assignment;
			}
			else if ("flow-source-list".Equals(name) && parent is FOFlowAssignment)
			{
				FOFlowSourceList sources = new FOFlowSourceList(rc);
				sources.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				((FOFlowAssignment)parent).setSource(sources);
				part = sources;
			}
			else if ("flow-target-list".Equals(name) && parent is FOFlowAssignment)
			{
				FOFlowTargetList targets = new FOFlowTargetList(rc);
				targets.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				((FOFlowAssignment)parent).setTarget(targets);
				part = targets;
			}
			else if ("flow-name-specifier".Equals(name) && parent is FOFlowSourceList)
			{
				FOFlowNameSpecifier spec = new FOFlowNameSpecifier(rc);
				spec.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				((FOFlowSourceList)parent).push_back(spec);
				part = spec;
			}
			else if ("region-name-specifier".Equals(name) && parent is FOFlowTargetList)
			{
				FORegionNameSpecifier spec = new FORegionNameSpecifier(rc);
				spec.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
				((FOFlowTargetList)parent).push_back(spec);
				part = spec;
			}
			else
			{
				throw new IbexException(ev.context.getXMLLocation() + " found fo:" + name + " in the wrong place in a fo:flow-map");
			}
			ev.context.push(part);
		}
	}
}
