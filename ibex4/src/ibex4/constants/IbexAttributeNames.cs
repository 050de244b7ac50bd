/*
 * Attribute names that keep the ibex: prefix inside the value, so they match a prefixed qualified
 * name rather than a bare local name.
 */
namespace ibex4.constants {
   internal class IbexAttributeNames {
      public const string ANTI_ALIAS = "ibex:anti-alias";
      public const string PAGE = "ibex:page";
      public const string SUBSAMPLE_THRESHOLD = "ibex:subsample-threshold";
      public const string SUBSAMPLE_SAMPLE_SIZE = "ibex:subsample-size";
   }
}
