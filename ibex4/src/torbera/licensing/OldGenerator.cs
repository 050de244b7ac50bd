/*
 * Holds process-wide licensing state in static fields and fills it in two ways. setRuntimeKey
 * checks a key string against an RC4-derived hash and, on a match, sets _validated,
 * _runtimeLicensed and _licensedUser. checkLicense, under _lock, runs InternalGenerator.validate
 * once unless a key has already set _validated. findLicense walks a fixed list of places for the
 * file named by Generator.LICENSE and returns the first one found as an open read stream, or null
 * after logging the paths it tried.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using xslfo;
using xslfo.collections;
using xslfo.utils;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.logical;
using torbera.logging;
namespace torbera.licensing
{
	internal class OldGenerator
    {
        /// <summary>
        /// Keeps the last key given to setRuntimeKey even when that key fails the checks.
        /// </summary>
        protected internal static String _secret = null;
        protected internal static bool _validated = false;
        protected internal static bool _runtimeLicensed = false;
        /// <summary>
        /// Empty array that serves as the monitor object in checkLicense.
        /// </summary>
        protected internal static readonly byte[] _lock = new byte[0];
        protected internal static string _licensedUser = null;

        public static string Version()
		{
			return XVersion.GetVersionNumber();
		}

		static private string EXACT_DATE_FORMAT = "yyyy-MM-dd";

		public static void setRuntimeKey( String full )
		{
			_secret = full;
			// Every exception inside, including UpgradeRequiredException and the invalid-key
			// TORBERAException, is caught below and discarded, so a rejected key simply leaves the
			// flags unset.
			try {
				// A null key or one shorter than 32 characters returns early and leaves the flags
				// unchanged.
				if (_secret == null) {
					return ;
				}

				if (_secret.Length < 32) {
					return ;
				}

				// Keys that begin with 000 carry an upgrade-through date: characters 3 to 6 are
				// the year, 7 to 8 the month and 9 to 10 the day, and a date earlier than
				// XVersion.BUILD_RELEASE_DATE raises UpgradeRequiredException.
				if(full.StartsWith("000")){
					DateTime runtimeKeyValidThrough = DateTime.Today;
					IFormatProvider format = ByteHelper.NZFormat;

					// insert dashes between the year, month and day
					string runtimeKeyDate = full.Substring(3, 4) + "-" + full.Substring(7, 2) + "-" + full.Substring(9, 2);
					runtimeKeyValidThrough = DateTime.ParseExact(runtimeKeyDate, EXACT_DATE_FORMAT, format);

					DateTime thisVersionRelease = DateTime.ParseExact(XVersion.BUILD_RELEASE_DATE, EXACT_DATE_FORMAT, format);
					
					if (runtimeKeyValidThrough < thisVersionRelease) {
						throw new UpgradeRequiredException("Your license allows free upgrades until "+runtimeKeyDate+", this version of Ibex was released on "+XVersion.BUILD_RELEASE_DATE+".  You must upgrade your license to run this version.");
					}
				}

				// The first 32 characters are key material and the rest is the expected hash text;
				// raw is ASCII-encoded at one byte per character, so rawKey takes its first 16
				// bytes and rawHash the next 16.
				String raw = _secret.Substring( 0, 32 );
				String hash = _secret.Substring( 32 );
				byte[] rawKey = new byte[16];
				byte[] rawHash = new byte[16];
				byte[] rawLicense = new byte[_secret.Length - rawKey.Length - rawHash.Length];
				byte[] allRaw = System.Text.Encoding.ASCII.GetBytes(raw);
			
				Array.Copy(allRaw, 0, rawKey, 0, rawKey.Length);
				if (allRaw.Length > 16)
				{
					Array.Copy(allRaw, 16, rawHash, 0, rawHash.Length);
				}
				if (allRaw.Length > 32)
				{
					Array.Copy(allRaw, 32, rawLicense, 0, allRaw.Length - 32);
				}
				// RC4 keyed with rawKey encrypts rawHash in place, and the Base64 of those 16
				// bytes is 24 characters, so a passing key is 56 characters long; the comparison
				// below ignores letter case.
				RC4.rc4_key key = new RC4.rc4_key();
				RC4 rc = new RC4();
				rc.prepare_key(rawKey, rawKey.Length, key);
				rc.encrypt(rawHash, rawHash.Length, key);

				string test = Convert.ToBase64String( rawHash, 0, rawHash.Length );

				bool same = ( 0 == string.Compare( test, hash, true ) );
				if ( !same )
				{
					throw new TORBERAException( "runtime key is invalid" );
				}
				// On a match the first 16 characters of the key become the licensed user name that
				// getLicensedUser reports.
				_validated = true;
				_runtimeLicensed = true;
				_licensedUser = _secret.Substring(0,16);
			} catch (Exception) {
			}
		}

		internal static string getLicensedUser()
		{
			if (_licensedUser == null) {
				return "unlicensed";
			}else {
				return _licensedUser;
			}
		}

		internal static void checkLicense()
		{
			InternalGenerator ap;
			lock (_lock)
			{
				// Once a runtime key or an earlier call has set _validated, the check is not
				// repeated; if validate throws, the flag stays false and the lock is released as
				// the exception leaves.
				if (_validated)
				{
					return;
				}
				ap = new InternalGenerator();
				ap.validate();
				_validated = true;
			}
		}

		internal static bool getRuntimeLicensed()
		{
			return _runtimeLicensed;
		}

		/// <summary>
		/// Tries candidates in a fixed order: the user-set location, the directory of this class's
		/// assembly, then of the calling, entry and executing assemblies, then the current and
		/// system directories; the caller owns and must close the returned stream.
		/// </summary>
		protected FileStream findLicense()
		{
			FileStream result = null;
			String test = "";
			// Each missed path is recorded with a label naming its source, for the log message at
			// the end.
			GenericList checkedLocations = new GenericList();
			if ( Generator.getLocationWasSetByUser() )
			{
				test = Generator.getLicenseFileLocation();
				if ( test != null )
				{
					Generator.setLicenseFileLocation( test.ToLower() );
				}
				if ( !checkedLocations.Contains( test ) )
				{
					if ( File.Exists( test ) )
					{
						result = new FileStream( test, FileMode.Open, FileAccess.Read );
						return result;
					}
					checkedLocations.Add( "LicenseFileLocation=" + test );
				}
			}
			// Each assembly-based candidate is the assembly's directory joined with a backslash
			// and the licence file name, lower-cased before the existence test.
			Assembly me = Assembly.GetAssembly( typeof( OldGenerator ) );
			String path = null;
			if ( me != null)
			{
				path = me.Location;
				if ( path != null )
				{
					FileInfo fi = new FileInfo( path );
					string dir = fi.DirectoryName;
					test = dir + @"\" + Generator.LICENSE;
					test = test.ToLower();
					if ( !checkedLocations.Contains( test ) )
					{
						if ( File.Exists( test ) )
						{
							result = new FileStream( test, FileMode.Open, FileAccess.Read );
							return result;
						}
						checkedLocations.Add( "TORBERAAssemblyLocation=" + test );
					}
				}
			}
			// GetCallingAssembly reports the assembly of the method that called findLicense, and
			// GetEntryAssembly can return null, for example when called from unmanaged code.
			me = Assembly.GetCallingAssembly();
			if ( me != null)
			{
				path = me.Location;
				if ( path != null )
				{
					FileInfo fi = new FileInfo( path );
					string dir = fi.DirectoryName;
					test = dir + @"\" + Generator.LICENSE;
					test = test.ToLower();
					if ( !checkedLocations.Contains( test ) )
					{
						if ( File.Exists( test ) )
						{
							result = new FileStream( test, FileMode.Open, FileAccess.Read );
							return result;
						}
						checkedLocations.Add( "CallingAssemblyLocation=" + test );
					}
				}
			}
			me = Assembly.GetEntryAssembly();
			if ( me != null)
			{
				path = me.Location;
				if ( path != null )
				{
					FileInfo fi = new FileInfo( path );
					string dir = fi.DirectoryName;
					test = dir + @"\" + Generator.LICENSE;
					test = test.ToLower();
					if ( !checkedLocations.Contains( test ) )
					{
						if ( File.Exists( test ) )
						{
							result = new FileStream( test, FileMode.Open, FileAccess.Read );
							return result;
						}
						checkedLocations.Add( "EntryAssemblyLocation=" + test );
					}
				}
			}
			me = Assembly.GetExecutingAssembly();
			if ( me != null)
			{
				path = me.Location;
				if ( path != null )
				{
					FileInfo fi = new FileInfo( path );
					string dir = fi.DirectoryName;
					test = dir + @"\" + Generator.LICENSE;
					test = test.ToLower();
					if ( !checkedLocations.Contains( test ) )
					{
						if ( File.Exists( test ) )
						{
							result = new FileStream( test, FileMode.Open, FileAccess.Read );
							return result;
						}
						checkedLocations.Add( "ExecutingAssemblyLocation=" + test );
					}
				}
			}
			path = Environment.CurrentDirectory;
			if ( path != null )
			{
				string dir = path;
				test = dir + @"\" + Generator.LICENSE;
				test = test.ToLower();
				if ( !checkedLocations.Contains( test ) )
				{
					if ( File.Exists( test ) )
					{
						result = new FileStream( test, FileMode.Open, FileAccess.Read );
						return result;
					}
					checkedLocations.Add( "Environment.CurrentDirectory=" + test );
				}
			}
			path = Environment.SystemDirectory;
			if ( path != null )
			{
				string dir = path;
				test = dir + @"\" + Generator.LICENSE;
				test = test.ToLower();
				if ( !checkedLocations.Contains( test ) )
				{
					if ( File.Exists( test ) )
					{
						result = new FileStream( test, FileMode.Open, FileAccess.Read );
						return result;
					}
					checkedLocations.Add( "Environment.SystemDirectory=" + test );
				}
			}
			// Reaching here means no candidate existed, so the tried locations are logged before
			// the null result signals evaluation mode.
			if ( null == result )
			{
				StringBuilder msg = new StringBuilder();
				msg.Append( "checked for production license in these locations: " );
				foreach ( String check in checkedLocations )
				{
					msg.Append( check ).Append( " " );
				}
				Logger.getLogger().config( msg.ToString() ).info("production license not found, running in evaluation mode");
			}
			return result;
		}
    }
}
