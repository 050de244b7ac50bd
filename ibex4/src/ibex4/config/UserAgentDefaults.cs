/*
 * Defaults held as static fields: the const and readonly values are fixed, while each static bool
 * can be changed at run time and then applies to every caller in the process.
 */
namespace ibex4.config {
internal class UserAgentDefaults {
public static readonly string MinimumWidth="1cm";
public static bool PreferColumnsSpannedOverWidthOnCells=true;
public const int IMAGE_QUALITY_DEFAULT=100;
public static bool SecurityEnableDigitalSigning=false;
public static bool LinkToFirstPageOfIDBlockNotLast=true;
public static bool LogFontRegistryDetails=false;
public static readonly string DefaultForegroundColor="black";
public static bool DisableImageCaching=false;
public static bool LogFontMatchingProcess=false;
}}
