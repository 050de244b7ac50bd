/*
 * String constants naming the resource dictionary categories ExtGState, Font, Shading and Pattern.
 */
namespace xslfo.utils
{

	class ResourceClass
	{
		private ResourceClass()
		{
		}

		public const string EXTGSTATE = "ExtGState";
		public const string FONT = "Font";
		public const string SHADING = "Shading";
		public const string PATTERN = "Pattern";
	}

}
