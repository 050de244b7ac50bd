/*
 * Position of a slice within a split sequence: leading, middle, trailing, or all.
 */
namespace ibex4.constants {
     enum eSlice { leading, middle, trailing, all }
}
