/*
 * Abstract base shared by flow and static-content objects; it adds nothing beyond passing the
 * rendering context to ObjectWithAttributes.
 */
using xslfo.logical;
using xslfo.enums;
using xslfo.collections;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Summary description for FlowOrStaticContent.
	/// </summary>
	internal abstract class FlowOrStaticContent : ObjectWithAttributes
	{

		public FlowOrStaticContent(RenderingContext rc) : base(rc)
		{
		}
	}
}
