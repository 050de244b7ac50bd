using ibex4.versioning;

namespace ibex4.licensing
{
    /// <summary>
    /// This class is used for validating an IBEX license file. 
    /// Please see the user guide for how to use this class. If
    /// you receive an IncorrectEditionEception or an
    /// UpgradeRequiredException you need to
    /// ensure you have the correct version and license.  You
    /// can determine the version by querying the <see cref="Generator.GetVersion()"/>
    /// method.
    /// </summary>
    public sealed class Generator
    {

        /// <summary>
        /// Set the name of the license location.  If the license is
        /// located in the current directory with the name at the 
        /// bottom of this page then there is no need to call this method.
        /// But if this is not the case use this method to set the name
        /// of the file and optionally include the path.
        /// </summary>
        public static string LicenseFileLocation
        {
            get { return getLicenseFileLocation(); }
            // Any assignment, even to the current value, marks the location as user-set. That
            // changes the search order in findLicense.
            set { setLicenseFileLocation(value); }
        }

        /// <summary>
        /// The default name of the license file.
        /// </summary>
        internal static readonly string LICENSE = "torbera.lic";

        /// <summary>
        /// These are static, so the location is shared by every use in the process.
        /// </summary>
        private static bool _locationWasSetByUser = false;

        private static string _licenseFileLocation = LICENSE;

        internal static bool getLocationWasSetByUser()
        {
            return _locationWasSetByUser;
        }

        internal static string getLicenseFileLocation()
        {
            return _licenseFileLocation;
        }

        internal static void setLicenseFileLocation(string value)
        {
            _locationWasSetByUser = true;
            _licenseFileLocation = value;
        }

        /// <summary>
        /// Set the attribs secret. Typically this is called by an application 
        /// once the whole license key (secret) has been obtained. If the
        /// secret is in an encrypted format it can be decrypted using corporate
        /// specific strategies and the decrypted key set with this method. 
        /// </summary>
        /// <param name="secret"></param>
        public static void setRuntimeKey(string secret)
        {
            // Exceptions from the key check, such as IncorrectEditionKeyException, reach the
            // caller from here.
            OldGenerator.setRuntimeKey(secret);
        }

        /// <summary>
        /// Returns the complete version number of this version of the library
        /// for more info see <see cref="versioning.XVersion"/>.
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()
        {
            return XVersion.GetVersionNumber();
        }
    }
}
