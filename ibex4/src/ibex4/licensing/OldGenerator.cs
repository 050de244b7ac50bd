/*
 * Keeps process-wide licence state in static fields and offers two ways to set it. setRuntimeKey
 * checks a key string supplied by the host, and checkLicense runs a one-time InternalGenerator
 * validation under a lock unless the state is already validated. findLicense searches a fixed
 * sequence of directories for the licence file. It returns an open read stream for the first file
 * found, or null after logging every path it tried. getLicensedUser and getRuntimeLicensed report
 * the result of key validation.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.versioning;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace ibex4.licensing
{
    internal class OldGenerator
    {
        private static string EXACT_DATE_FORMAT = "yyyy-MM-dd";

        /// <summary>
        /// Holds the last key passed to setRuntimeKey; it is stored before any checks, so it is
        /// kept even when validation fails.
        /// </summary>
        protected internal static string _secret = null;

        /// <summary>
        /// Set by a successful key check or by checkLicense; once true, checkLicense returns at
        /// once.
        /// </summary>
        protected internal static bool _validated = false;

        protected internal static bool _runtimeLicensed = false;

        protected internal static string _licensedUser;

        /// <summary>
        /// Empty array used only as the monitor object for checkLicense.
        /// </summary>
        protected internal static readonly byte[] _lock = new byte[0];

        public static string Version()
        {
            return XVersion.GetVersionNumber();
        }

        /// <summary>
        /// Every failure inside the try is swallowed by the catch and leaves the flags unchanged: a
        /// null key, a key shorter than 32 characters, an upgrade-date mismatch, a parse error or a
        /// wrong key.
        /// </summary>
        public static void setRuntimeKey(string full)
        {
            _secret = full;
            // Runs before the try, so this is the only exception from this method that reaches the
            // caller.
            if (_secret != null && _secret.StartsWith("001"))
            {
                throw new IncorrectEditionKeyException("Cannot use an Ibex standard edition key with professional edition assemblies");
            }
            try
            {
                if (_secret == null)
                {
                    return;
                }
                if (_secret.Length < 32)
                {
                    return;
                }
                // For these prefixes, characters 3-6, 7-8 and 9-10 are read as year, month and day
                // and compared with the build release date. An earlier key date raises
                // UpgradeRequiredException, which the catch below swallows.
                if (full.StartsWith("000") || full.StartsWith("001"))
                {
                    DateTime dt = DateTime.Today;
                    var culture = ByteHelper.NZFormat;
                    string formatted_date = _secret.Substring(3, 4) + "-" + _secret.Substring(7, 2) + "-" + _secret.Substring(9, 2);
                    dt = DateTime.ParseExact(formatted_date, EXACT_DATE_FORMAT, culture);
                    var version_date = DateTime.ParseExact(XVersion.BUILD_RELEASE_DATE, EXACT_DATE_FORMAT, culture);
                    if (dt < version_date)
                    {
                        throw new UpgradeRequiredException("Your license allows free upgrades until " + formatted_date +
                            ", this version of Ibex was released on " + XVersion.BUILD_RELEASE_DATE +
                            ".  You must upgrade your license to run this version.");
                    }
                }
                // The first 32 characters are split into two 16-byte halves; everything after them
                // is the expected Base64 text.
                string keyText = _secret.Substring(0, 32);
                string expected = _secret.Substring(32);

                byte[] k1 = new byte[16];
                byte[] k2 = new byte[16];
                byte[] data = new byte[_secret.Length - k1.Length - k2.Length];

                // ASCII encoding gives one byte per character, so 32 characters give 32 bytes, and
                // each non-ASCII character becomes a question mark.
                byte[] bytes = Encoding.ASCII.GetBytes(keyText);

                Array.Copy(bytes, 0, k1, 0, k1.Length);
                if (bytes.Length > k1.Length)
                {
                    Array.Copy(bytes, k2.Length, k2, 0, k2.Length);
                }

                if (bytes.Length > k1.Length + k2.Length)
                {
                    Array.Copy(bytes, (k1.Length + k2.Length), data, 0, (bytes.Length - (k1.Length + k2.Length)));
                }

                //cryptography
                RC4.rc4_key key = new RC4.rc4_key();
                RC4 rc4 = new RC4();
                // The first half keys RC4 and the second half is encrypted in place. Its Base64
                // form must equal the key's tail, compared case-insensitively under the invariant
                // culture.
                rc4.prepare_key(k1, k1.Length, key);
                rc4.encrypt(k2, k2.Length, key);

                //encoding
                string k2_enc = Convert.ToBase64String(k2, 0, k2.Length);

                bool valid = 0 == System.String.Compare(k2_enc, expected,
                    true, System.Globalization.CultureInfo.InvariantCulture);
                if (!valid)
                {
                    throw new IbexException("runtime key is invalid");
                }
                _validated = true;
                _runtimeLicensed = true;
                // The licensed user is the first 16 characters, which are the same text that keyed
                // RC4.
                _licensedUser = _secret.Substring(0, 16);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a fixed placeholder until a runtime key passes validation.
        /// </summary>
        internal static string getLicensedUser()
        {
            if (_licensedUser == null)
            {
                return "unlicensed";
            }
            return _licensedUser;
        }

        /// <summary>
        /// The lock makes concurrent first callers run validate only once. If validate throws,
        /// _validated stays false and the next call tries again.
        /// </summary>
        internal static void checkLicense()
        {
            lock (_lock)
            {
                if (_validated)
                {
                    return;
                }
                InternalGenerator internalGenerator = new InternalGenerator();
                internalGenerator.validate();
                _validated = true;
            }
        }

        internal static bool getRuntimeLicensed()
        {
            return _runtimeLicensed;
        }

        /// <summary>
        /// Tries these locations in order: the location set by the user, then the licence file name
        /// beside the assembly defining this class, the calling assembly, the entry assembly, the
        /// executing assembly, the current directory and the system directory. The first file that
        /// exists is opened for reading and the caller owns the stream. Each miss is recorded as
        /// label=path for the final log line.
        /// </summary>
        protected FileStream findLicense()
        {
            FileStream input = null;
            string license = "";
            // Stays false, so the loaded-from info lines are not written.
            bool print = false;
            GenericList messages = new GenericList();
            if (Generator.getLocationWasSetByUser())
            {
                license = Generator.getLicenseFileLocation();
                if (license != null)
                {
                    // The stored location is replaced with its lower-cased form, but the local
                    // value as given is the one tested and opened.
                    Generator.setLicenseFileLocation(license.ToLower());
                }
                if (!messages.Contains(license))
                {
                    if (System.IO.File.Exists(license))
                    {
                        if (print) Logger.getLogger().info("loade license from " + license);
                        input = new FileStream(license, FileMode.Open, FileAccess.Read);
                        return input;
                    }
                    messages.push_back("LicenseFileLocation=" + license);
                }
            }
            // Finds the library's own directory from the assembly that defines this class.
            Assembly assembly = Assembly.GetAssembly(typeof(OldGenerator));
            string location = null;
            if (assembly != null)
            {
                location = assembly.Location;
                if (location != null)
                {
                    FileInfo fi = new FileInfo(location);
                    string parent = fi.DirectoryName;
                    // Builds the path with a backslash separator and then lower-cases all of it.
                    license = parent + "\\" + Generator.LICENSE;
                    license = license.ToLower();
                    if (!messages.Contains(license))
                    {
                        if (System.IO.File.Exists(license))
                        {
                            if (print) Logger.getLogger().info("loade license from " + license);
                            input = new FileStream(license, FileMode.Open, FileAccess.Read);
                            return input;
                        }
                        messages.push_back("IbexAssemblyLocation=" + license);
                    }
                }
            }
            // GetCallingAssembly returns the assembly of the method that called findLicense.
            assembly = Assembly.GetCallingAssembly();
            if (assembly != null)
            {
                location = assembly.Location;
                if (location != null)
                {
                    FileInfo fi = new FileInfo(location);
                    string parent = fi.DirectoryName;
                    license = parent + "\\" + Generator.LICENSE;
                    license = license.ToLower();
                    if (!messages.Contains(license))
                    {
                        if (System.IO.File.Exists(license))
                        {
                            if (print) Logger.getLogger().info("loade license from " + license);
                            input = new FileStream(license, FileMode.Open, FileAccess.Read);
                            return input;
                        }
                        messages.push_back("CallingAssemblyLocation=" + license);
                    }
                }
            }
            // GetEntryAssembly can return null, for example when the process was started from
            // unmanaged code; the null check covers that case.
            assembly = Assembly.GetEntryAssembly();
            if (assembly != null)
            {
                location = assembly.Location;
                if (location != null)
                {
                    FileInfo fi = new FileInfo(location);
                    string parent = fi.DirectoryName;
                    license = parent + "\\" + Generator.LICENSE;
                    license = license.ToLower();
                    if (!messages.Contains(license))
                    {
                        if (System.IO.File.Exists(license))
                        {
                            if (print) Logger.getLogger().info("loaded license from " + license);
                            input = new FileStream(license, FileMode.Open, FileAccess.Read);
                            return input;
                        }
                        messages.push_back("EntryAssemblyLocation=" + license);
                    }
                }
            }
            assembly = Assembly.GetExecutingAssembly();
            if (assembly != null)
            {
                location = assembly.Location;
                if (location != null)
                {
                    FileInfo fi = new FileInfo(location);
                    string parent = fi.DirectoryName;
                    license = parent + "\\" + Generator.LICENSE;
                    license = license.ToLower();
                    if (!messages.Contains(license))
                    {
                        if (System.IO.File.Exists(license))
                        {
                            if (print) Logger.getLogger().info("loade license from " + license);
                            input = new FileStream(license, FileMode.Open, FileAccess.Read);
                            return input;
                        }
                        messages.push_back("ExecutingAssemblyLocation=" + license);
                    }
                }
            }
            // The directory fallbacks come last: first the process's current directory, then the
            // system directory.
            string dir = Environment.CurrentDirectory;
            if (dir != null)
            {
                string parent = dir;
                license = parent + "\\" + Generator.LICENSE;
                license = license.ToLower();
                if (!messages.Contains(license))
                {
                    if (System.IO.File.Exists(license))
                    {
                        input = new FileStream(license, FileMode.Open, FileAccess.Read);
                        return input;
                    }
                    messages.push_back("Environment.CurrentDirectory=" + license);
                }
            }
            dir = Environment.SystemDirectory;
            if (dir != null)
            {
                string parent = dir;
                license = parent + "\\" + Generator.LICENSE;
                license = license.ToLower();
                if (!messages.Contains(license))
                {
                    if (System.IO.File.Exists(license))
                    {
                        input = new FileStream(license, FileMode.Open, FileAccess.Read);
                        return input;
                    }
                    messages.push_back("Environment.SystemDirectory=" + license);
                }
            }
            // Reached only when no candidate existed, since every hit returns early; logs each
            // recorded location and reports evaluation mode before returning null.
            if (input == null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("checked for production license in these locations: ");
                foreach (string s in messages)
                {
                    sb.Append(s).Append(" ");
                }
                Logger.getLogger().config(sb.ToString()).info("production license not found, running in evaluation mode");
            }
            return input;
        }
    }
}
