/*
 * String constants for attribute names covering PDF security (key bits, the two passwords and one
 * deny-* switch per permission), color space, page mode, document information fields, creator,
 * keywords, action and toolbar hiding; code that looks attributes up by name shares one spelling
 * of each here.
 */
namespace ibex4.constants {
   internal class AttributeNames {
      public const string BITS                           = "bits";
      public const string USER_PASSWORD                  = "user-password";
      public const string OWNER_PASSWORD                 = "owner-password";
      public const string DENY_PRINT                     = "deny-print";
      public const string DENY_PRINT_HIGH_RESOLUTION     = "deny-print-high-resolution";
      public const string DENY_MODIFY                    = "deny-modify";
      public const string DENY_MODIFY_ANNOTATIONS        = "deny-modify-annotations";
      public const string DENY_EXTRACT                   = "deny-extract";
      public const string DENY_EXTRACT_FOR_ACCESSIBILITY = "deny-extract-for-accessibility";
      public const string DENY_ASSEMBLY                  = "deny-assembly";
      public const string DENY_FILL_FORM_FIELDS          = "deny-fill-form-fields";
      public const string COLOR_SPACE                    = "color-space";
      public const string PAGE_MODE                      = "page-mode";
      /// <summary>
      /// The INFO* constant names carry a prefix that their values lack: the keys are the plain
      /// words subject, author and title, so INFOTITLE has the same value as ElementNames.TITLE.
      /// </summary>
      public const string INFOSUBJECT                    = "subject";
      public const string INFOAUTHOR                     = "author";
      public const string INFOTITLE                      = "title";
      public const string CREATOR                        = "creator";
      public const string KEYWORDS                       = "keywords";
      public const string ACTION                         = "action";
      public const string HIDE_TOOLBAR                   = "hide-toolbar";
   }
}
