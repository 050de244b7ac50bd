/*
 * Builds the version text once and decides on the first GetEvaluation call whether the copy runs
 * in evaluation mode. That call appends a mode suffix, so getInfoVersion reads differently before
 * and after it.
 */
namespace ibex4.versioning {
internal class XVersion {
private static string _buildIndependentVersion="4.8.6.2";
public static readonly string BUILD_RELEASE_DATE="2014-12-20";
private static readonly string BUILD_SVN="$LastChangedRevision: 8438 $";
private static readonly string BUILD_SVN_PREFIX="$LastChangedRevision: ";
private static bool _evaluation=true;
private static bool _checkedLicense=false;
private static string _infoVersion="";
static XVersion() {
System.Text.StringBuilder builder=new System.Text.StringBuilder("Ibex PDF Creator ");
builder.Append(_buildIndependentVersion);
// A revision is appended after a slash only when BUILD_SVN starts with the prefix. The revision is
// the text after the prefix, minus its last two characters, the closing space and dollar sign.
if(((((((object)BUILD_SVN)!=((object)null))&&(BUILD_SVN.StartsWith(BUILD_SVN_PREFIX))))))
{
int start=BUILD_SVN_PREFIX.Length;
int length=(BUILD_SVN.Length-BUILD_SVN_PREFIX.Length);
string revision=BUILD_SVN.Substring(start,length);
if(((((((object)revision)!=((object)null))&&(revision.Length>2))))){
revision=revision.Substring(0,(revision.Length-2));
builder.Append("/").Append(revision);
}
}
builder.Append(" [.NET 4.0]");
builder.Append("P");
_infoVersion=builder.ToString();
}
public static string getInfoVersion() {
return _infoVersion;
}

public static string GetVersionNumber() {
return _buildIndependentVersion;
}

public static string GetBuildIndependentVersion() {
return _buildIndependentVersion;
}

public static bool GetEvaluation() {
lock(_lock){
if(!_checkedLicense)
{
try
{
// Assumed licensed unless checkLicense throws. Any exception other than UpgradeRequiredException
// switches to evaluation.
_evaluation=false;
ibex4.licensing.OldGenerator.checkLicense();
}
catch(ibex4.exceptions.UpgradeRequiredException upgrade)
{
// Rethrown before _checkedLicense is set, so _evaluation stays false and the next call runs the
// check again.
throw upgrade;
}
catch(System.Exception)
{
_evaluation=true;
}
if(_evaluation)
{
ibex4.licensing.LicensedObject lobj=new ibex4.licensing.LicensedObject();
lobj.validateLicense();
}
_checkedLicense=true;
// Runs once, on the first completed check. It adds "/Evaluation", or "/R" when a runtime licence
// is set, or nothing.
if(_evaluation)
{
_infoVersion+="/Evaluation";
}
else if(ibex4.licensing.OldGenerator.getRuntimeLicensed())
{
_infoVersion+="/R";
}
}
}
return _evaluation;
}
private static byte[] _lock=new byte[0];
}}
