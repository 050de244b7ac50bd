using ibex4.collections;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.interfaces {
	/// <summary>
	/// Tables that use this interface draw backgrounds and borders as separate calls over shared
	/// segment data.
	/// </summary>
	interface AnObjectWithBorders {
		/// <summary>
		/// From the borders ibex.utils.SegmentListWrapper object,
		/// ibex.collections.LayoutDataTable32 (which has all row,
		/// column data built in) places all border lines and
		/// interesection patches in the dlist output by calling
		/// a.add(DrawableObject),
		/// </summary>
		/// <remarks>
		/// <para>
		/// Called by BorderInstructions.WriteAsPDF
		/// </para>
		/// <para>
		/// Side effect: prevents borders from being displayed more than once if
		/// they span two column, by calling setBackgroundDrawn(true);
		/// for the side which does not coincide with the end of the table.
		/// </para>
		/// </remarks>
		void getBordersOnly(RenderingContext rc, AreaStack stack, SegmentListWrapper segments);

		/// <summary>
		/// Writes a background, including with an image, which belongs
		/// only to this object, based on the table segment provided,
		/// usually indirectly from ibex.collections.LayoutDataTable32.
		/// 
		/// Therefore does not deal with multi-cell backgrounds, or
		/// multi-feature backgrounds.
		/// </summary>
		/// <param name="rc">Rendering context - provides the page state, describing current x and y</param>
		/// <param name="tstack">A stack of areas is needed, because the source data is expressed
		/// in relative coordinates, so to position it, for example, to write to the page stream,
		/// you need to know the addition needed to turn it into absolute coordinates.
		/// </param>
		/// <param name="segments">Gives the x,y coordinates for each border, or the marker
		/// that the border is not allowed to be there.</param>
		void getBackgroundOnly(RenderingContext rc,
								TransformationStack tstack,
                                SegmentListWrapper segments,
								GenericList background_image_list);

        /// <summary>
        /// Returns the identifier of the bordered object.
        /// </summary>
        string getId();

        /// <summary>
        /// These border widths are integers, in the same units as the other layout integers.
        /// </summary>
        int getBorderBeforeWidth();
        int getBorderStartWidth();
	}
}
