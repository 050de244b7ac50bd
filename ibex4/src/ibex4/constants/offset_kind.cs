/*
 * How an offset is read: normal as zero, or new_origin as one.
 */
namespace ibex4.constants {
    enum offset_kind { normal = 0, new_origin = 1 }
}
