/*
 * Estimates the width of a side float from its auto-size data and the containing reference area's
 * content width.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.collections;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.layout
{
	internal abstract class WidthHelper
	{
		public static int inferFloatWidth(RenderingContext rc, ObjectWithAttributes containing_ref_area, BlockOrInlineLevelNode flot) {
			if (flot == null) {
				return 0;
			}

			// Both limits are percentages of the reference area's content width; with 400000 and
			// settings 30 and 50 they are 120000 and 200000.
			int default_max_width_percent = (int) (rc.Settings.SideFloatDefaultWidthPercentage / 100.0f * containing_ref_area.content_inline_progression_dimension);
			int absolute_max_width_percent = (int) (rc.Settings.SideFloatMaxWidthPercentage / 100.0f * containing_ref_area.content_inline_progression_dimension);

			ObjectWithAttributes attr = flot.getParent();
			AutoData data = flot.getCalculateAutoData(rc, 0);
			int largest_word = data.all_words_mps;

			// A specified minimum wins and skips the cap. Otherwise a widest word of 250000 is
			// capped to 200000.
			if (largest_word < data.minimum_width_specified) {
				largest_word = data.minimum_width_specified;
			} else if (largest_word > absolute_max_width_percent) {
				largest_word = absolute_max_width_percent;
			}

			// Zero, such as empty content, falls back to the default percentage, 120000 in the
			// example.
			if (largest_word == 0) {
				largest_word = default_max_width_percent;
			}

			return largest_word;
		}

	}
}
