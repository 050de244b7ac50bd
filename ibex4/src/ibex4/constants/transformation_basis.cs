/*
 * Coordinate frames a transformation is relative to; the last member is explicitly four, so three
 * is skipped.
 */
namespace ibex4.constants {
    enum transformation_basis {
        parent_object
        , page_viewport_area
        , containing_reference_area
        , containing_reference_area_including_normals = 4
    }
}
