/*
 * Local names of the extension elements, such as version, security, mask, attachments and the
 * custom counters, stored without a prefix, unlike IbexAttributeNames.
 */
namespace ibex4.constants {
   internal class IbexElementNames {
      public const string VERSION         = "version";
      public const string SECURITY        = "security";
      public const string VIEWER_PREFERENCES = "viewer-preferences";
      public const string MASK            = "mask";
      public const string DOCUMENT_BASE_URL= "document-base-url";
      public const string PDFX            = "pdfx";
      public const string PDFA            = "pdfa";
      public const string SCRIPT          = "script";
      public const string PROPERTIES      = "properties";
      public const string CUSTOM          = "custom";
      public const string ATTACHMENT      = "attachment";
      public const string ATTACHMENTS     = "attachments";
      /// <summary>
      /// CUSTOM_COUNTER_MAX begins with the value of CUSTOM_COUNTER, so only a whole-string match
      /// tells the two apart.
      /// </summary>
      public const string CUSTOM_COUNTER  = "custom-counter";
      public const string CUSTOM_COUNTER_MAX  = "custom-counter-max";
   }
}
