/*
 * Holds the shared state for one SVG render: the tree, the rendering context, the containing
 * object, the gradient brush cache, resource usage and nested images. Outer sizes are kept in
 * points and inner sizes in user-space pixels.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.svg
{
	/// <summary>
	/// boring as hell class that holds info about the svg we're rendering
	/// </summary>
	internal class SvgInfo
	{
		public ObjectWithAttributes containing_fo;
		public bool use_transparency_group;

		public GenericMap gradients = new GenericMap();

		// dummy context
		public RenderingContext		rc;

		public float outer_size_X_pts;
		public float outer_size_Y_pts;
		
		public float inner_width_userspace_pixels;
		public float inner_height_userspace_pixels;

		public SvgTree tree;

		/// <summary>
		/// Converts points to thousandths of a point and truncates toward zero, so 12.5 pt gives
		/// 12500.
		/// </summary>
		public int getOuterWidth()
		{
			return (int)(outer_size_X_pts * 1000);
		}

		public int getOuterHeight()
		{
			return (int)(outer_size_Y_pts * 1000);
		}

		public ResourceUsage		resource_usage = new ResourceUsage();
		public GenericList			nested_images = new GenericList();
	}
}
