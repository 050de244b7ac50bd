/*
 * Represents a flow formatting object that adds no area of its own. It records whether any
 * children were found and hands itself to a visitor through accept.
 */
using xslfo.collections;
using xslfo.xml.tags;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.properties;
using xslfo.regions;
using xslfo.resolution;
using xslfo.rendering;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using Microsoft.JScript;
using Microsoft.Vsa;
using xslfo.utils.caches;
namespace xslfo.formattingobjects
{
	/// <summary>
	/// Summary description for FOFlow.
	/// </summary>
	internal class FOFlow : FlowOrStaticContent, IContainChildren ,AnObjectWhichDoesNotCreateAreas,IVisitable,IUpdateContainedMarkers
	{
		/// <summary>
		/// Starts false and changes only through setChildrenFound; hasAnyChildren reports whatever
		/// value was last set.
		/// </summary>
		private bool _anyChildren = false;
		public FOFlow(RenderingContext rc) : base(rc)
		{
		}
		public void setChildrenFound(bool b)
		{
			_anyChildren = b;
		}
		public bool hasAnyChildren()
		{
			return _anyChildren;
		}
		public void accept(xslfo.interfaces.IVisitor visitor)
		{
			// Double dispatch: the visitor's visit overload for FOFlow runs, so callers can work
			// with IVisitable and never test the concrete type.
			visitor.visit(this);	
		}
	}
}
