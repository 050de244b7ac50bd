using xslfo.constants;
using xslfo.logical;
using xslfo.renderer;

namespace xslfo.regions
{
	/// <summary>
	/// <para>A LimitedRegion is a FORegion which must be constrained to fit exactly
	/// into the allotted space - it cannot continue on other pages, or forcibly
	/// add extra pages itself..</para>
	/// </summary>
	internal class LimitedRegion : FORegion
	{
		public LimitedRegion(RenderingContext rc, LogicalPage page, string name, eRegionType type) : base(rc, page, name, type)
		{
		}

		/// <summary>
		/// A limited region cannot spill onto other pages, so the estimate-based fullness checks
		/// are skipped for it.
		/// </summary>
		public override bool isLimited()
		{
			return true;
		}
	}
}
