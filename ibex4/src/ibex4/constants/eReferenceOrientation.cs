/*
 * The four right-angle orientations, each valued at its angle in degrees.
 */
namespace ibex4.constants
{
 internal enum eReferenceOrientation
 {
  zero=0,
  ninety=90,
  one_eighty=180,
  two_seventy=270
 }
}
