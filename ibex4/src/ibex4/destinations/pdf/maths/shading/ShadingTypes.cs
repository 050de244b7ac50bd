/*
 * Holds the PDF ShadingType numbers 1 to 7, which the pattern classes write into their ShadingType
 * entries.
 */
namespace ibex4.destinations.pdf.maths.shading {
	internal class ShadingTypes {
		public const int FUNCTION_BASED				= 1;
		public const int AXIAL						= 2;
		public const int RADIAL						= 3;
		public const int FREE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES	= 4;
		public const int LATTICE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES = 5;
		public const int COONS_PATCH_MESHES			= 6;
		public const int TENSOR_PRODUCT_PATCH_MESHES = 7;

        /// <summary>Not instantiatable</summary>
		private ShadingTypes() {}
	}
}
