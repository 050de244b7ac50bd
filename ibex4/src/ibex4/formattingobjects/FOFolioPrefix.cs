/*
 * Block-level node whose only addition to FOBlock is creating copies of its own type.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects 
{
	/// <summary>
	/// Summary description for FOFolioPrefix.
	/// </summary>
	class FOFolioPrefix : FOBlock
	{
		public FOFolioPrefix(RenderingContext rc)
			: base(rc)
		{
		}

		/// <summary>
		/// Lets copies made while splitting stay FOFolioPrefix.
		/// </summary>
		public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFolioPrefix(rc);
		}
	}
}
