/*
 * Converts reference orientations between the enum, integer degrees and property text, and
 * compares orientations directly or through each object's traits_cumulative_orientation.
 * Horizontal means 0 or 180 and vertical means 90 or 270; the difference and two-pass tests build
 * on that split, while the parallel and rotation tests work on degree differences. The private
 * constructor keeps the class from being instantiated outside itself, so callers use only the
 * static methods.
 */
using System;

using ibex4;
using ibex4.logical;
using ibex4.logging;
using ibex4.constants;
using ibex4.properties;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.utils.absolute;

namespace ibex4.utils
{
 internal class OrientationHelper
 {
  private OrientationHelper(){}

  /// <summary>
  /// Maps each enum member to its degree value; any value outside the four members falls to the
  /// default and yields 0.
  /// </summary>
  public static int translate(eReferenceOrientation ori)
  {
   switch (ori)
   {
   case eReferenceOrientation.ninety:
    return 90;
   case eReferenceOrientation.one_eighty:
    return 180;
   case eReferenceOrientation.two_seventy:
    return 270;
   case eReferenceOrientation.zero:
   default:
    return 0;
   }
  }

  public static eReferenceOrientation translateDegrees(int angle)
  {
   // The loop lifts negative angles before the modulo, because C# % keeps the sign of the
   // dividend: -90 becomes 270, and 450 becomes 90 after the modulo.
   while (angle < 0)
    angle += 360;
   angle %= 360;
   // Only exact multiples of 90 are recognised; any other remainder, such as 45, falls through to
   // zero without a warning.
   if (angle == 0)
    return eReferenceOrientation.zero;
   else if (angle == 90)
    return eReferenceOrientation.ninety;
   else if (angle == 180)
    return eReferenceOrientation.one_eighty;
   else if (angle == 270)
    return eReferenceOrientation.two_seventy;
   else
    return eReferenceOrientation.zero;
  }

  /// <summary>
  /// Matching is by exact string, so spacing, a plus sign or 360 are not recognised, and each
  /// negative form maps to its positive equivalent.
  /// </summary>
  public static eReferenceOrientation translate(string s)
  {
   if ("0".Equals(s))
    return eReferenceOrientation.zero;
   else if ("90".Equals(s) || "-270".Equals(s))
    return eReferenceOrientation.ninety;
   else if ("180".Equals(s) || "-180".Equals(s))
    return eReferenceOrientation.one_eighty;
   else if ("270".Equals(s) || "-90".Equals(s))
    // http://www.w3.org/TR/2002/WD-SVG11-20021108/coords.html#RotationDefinition
    // rotate around (0,0) using negative numbers can be coverted into positve by adding 360
    //  -90 -->      -90 + 360 = 270
    return eReferenceOrientation.two_seventy;
   else
   {
    // Unrecognised text, including null, is logged and treated as zero rather than raising an
    // error.
    Logger.getLogger().warning("reference-orientation cannot have value '" + s + "', using '0'");
    return eReferenceOrientation.zero;
   }
  }

  public static bool isHorizontal(eReferenceOrientation e)
  {
   return ((e == eReferenceOrientation.zero)
    || (e == eReferenceOrientation.one_eighty));
  }

  /// <summary>
  /// True only when one argument is horizontal and the other vertical; 0 against 180, or 90 against
  /// 270, counts as not different.
  /// </summary>
  public static bool isDifferent(eReferenceOrientation row, eReferenceOrientation cell)
  {
   bool out_horiz = isHorizontal(row);
   bool in_horiz = isHorizontal(cell);
   return (out_horiz != in_horiz);
  }

  public static bool isDifferent(ObjectWithAttributes row, ObjectWithAttributes cell)
  {
   return isDifferent(row.traits_cumulative_orientation, cell.traits_cumulative_orientation);
  }

  public static bool needsTwoPassLayout(ObjectWithAttributes block, eReferenceOrientation e)
  {
   // it is not enough that the block has an text object beneath it
   // as with fo:block and an fo:table or other reference area
   if (!(block is ibex4.interfaces.AReferenceArea))
    return false;
   // For a reference area, 0 and 90 need one pass while 180 and 270 need two.
   return ((e == eReferenceOrientation.one_eighty) ||
    (e == eReferenceOrientation.two_seventy));
  }

  public static bool needsTwoPassLayout(ObjectWithAttributes owa)
  {
   return needsTwoPassLayout(owa, owa.traits_cumulative_orientation);
  }

  public static bool isHorizontal(ObjectWithAttributes owa)
  {
   return isHorizontal(owa.traits_cumulative_orientation);
  }

  public static bool isVertical(eReferenceOrientation e)
  {
   return !isHorizontal(e);
  }

  public static bool isVertical(ObjectWithAttributes owa)
  {
   return !isHorizontal(owa);
  }

  public static bool areParallel(ObjectWithAttributes o1, ObjectWithAttributes o2)
  {
   // A missing object makes the pair non-parallel rather than throwing.
   if (o1 == null || o2 == null)
    return false;

   return areParallel(o1.traits_cumulative_orientation, o2.traits_cumulative_orientation);
  }
  public static bool areParallel(eReferenceOrientation e1, eReferenceOrientation e2)
  {
   // Compares the enum's underlying degree values directly: a difference of 0 or 180 means
   // parallel, so 90 and 270 are parallel while 0 and 90 are not.
   int i1 = Math.Max((int)e1, (int)e2);
   int i2 = Math.Min((int)e1, (int)e2);
   int diff = i1 - i2;
   if ((diff == 0) || (diff == 180))
    return true;
   return false;
  }

  public static eReferenceOrientation rotation(ObjectWithAttributes first, ObjectWithAttributes second)
  {
   return rotation(first.traits_cumulative_orientation, second.traits_cumulative_orientation);
  }

  public static eReferenceOrientation rotation(eReferenceOrientation first, eReferenceOrientation second)
  {
   // Gives how far second is turned from first, mod 360: first 270 and second 90 give -180,
   // corrected to 180; first 90 and second 0 give 270. Since both inputs lie in 0 to 270, one +360
   // is enough.
   int i1 = translate(first);
   int i2 = translate(second);
   int diff = i2 - i1;
   if (diff < 0 )
    diff += 360;
   if (diff == 90)
    return eReferenceOrientation.ninety;
   else if (diff == 180)
    return eReferenceOrientation.one_eighty;
   else if (diff == 270)
    return eReferenceOrientation.two_seventy;

   return eReferenceOrientation.zero;
  }

 }
}
