/*
 * Keyword values of the text properties: white-space treatment, linefeed treatment, white-space
 * collapse and a mixed TextConstants class. The same strings recur across classes, e.g. "preserve"
 * in TextConstants, WhiteSpaceTreatment and LinefeedTreatment, so a value alone does not tell
 * which property it came from; pick the class that matches the property being read.
 */
namespace ibex4.constants {

   //**********************************************************************
   /**
    * Title:        TextConstants (and hence WhiteSpaceTreatment and LinefeedTreatment)
    * Description:  Specification attribute values
    */
   internal class TextConstants {
      /// <summary>
      /// TextConstants mixes keywords of several properties in one class: the white-space treatment
      /// values, NO_WRAP and WRAP, the general AUTO and HIDDEN, and TREAT_AS_SPACE from linefeed
      /// treatment.
      /// </summary>
      public const string PRESERVE                       = "preserve";
      public const string IGNORE_IF_BEFORE_LINEFEED      = "ignore-if-before-linefeed";
      public const string IGNORE_IF_AFTER_LINEFEED       = "ignore-if-after-linefeed";
      public const string IGNORE_IF_SURROUNDING_LINEFEED = "ignore-if-surrounding-linefeed";
      public const string NO_WRAP                        = "no-wrap";
      public const string WRAP                           = "wrap";
      public const string AUTO                           = "auto";
      public const string HIDDEN                         = "hidden";
      public const string TREAT_AS_SPACE                 = "treat-as-space";
   }


   /**
    * Title:        WhiteSpaceTreatment
    * Description:  Specification attribute values
    */
   internal class WhiteSpaceTreatment {
      /// <summary>
      /// WhiteSpaceTreatment adds IGNORE, which TextConstants does not hold; its other four values
      /// equal their TextConstants namesakes.
      /// </summary>
      public const string PRESERVE                       = "preserve";
      public const string IGNORE                         = "ignore";
      public const string IGNORE_IF_BEFORE_LINEFEED      = "ignore-if-before-linefeed";
      public const string IGNORE_IF_AFTER_LINEFEED       = "ignore-if-after-linefeed";
      public const string IGNORE_IF_SURROUNDING_LINEFEED = "ignore-if-surrounding-linefeed";
   }

   internal class WhiteSpaceCollapse {
      /// <summary>
      /// FALSE is the only value this class holds for white-space collapse.
      /// </summary>
      public const string FALSE                          = "false";
   }


   /**
    * Title:        LinefeedTreatment
    * Description:  Specification attribute values
    */
   internal class LinefeedTreatment {
      /// <summary>
      /// LinefeedTreatment shares PRESERVE and TREAT_AS_SPACE with TextConstants and IGNORE with
      /// WhiteSpaceTreatment, and adds TREAT_AS_ZERO_WIDTH_SPACE.
      /// </summary>
      public const string PRESERVE = "preserve";
      public const string IGNORE = "ignore";
      public const string TREAT_AS_SPACE = "treat-as-space";
      public const string TREAT_AS_ZERO_WIDTH_SPACE = "treat-as-zero-width-space";
   }
}
