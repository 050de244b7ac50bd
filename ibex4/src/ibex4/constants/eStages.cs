/*
 * Three stages relative to narrow blocks; after_narrow_part is first and so the zero default.
 */
namespace ibex4.constants {
    enum eStages { after_narrow_part, doing_last_narrow_block, before_last_narrow_block }

}
