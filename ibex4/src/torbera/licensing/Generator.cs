/*
 * Exposes the public licensing settings: a settable licence file location that starts as the bare
 * LICENSE name, a runtime key handed straight to OldGenerator.setRuntimeKey, and the version
 * number from XVersion.
 */
using System;
using xslfo.utils;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.logical;
using torbera.logging;
using xslfo;
namespace torbera.licensing
{
	public sealed class Generator
	{
		internal static readonly string LICENSE = "torbera.lic";
		private static bool _locationWasSetByUser = false;
		private static string _licenseFileLocation = LICENSE;
		
		public static string LicenseFileLocation
		{
			get { return Generator.getLicenseFileLocation(); }
			set { Generator.setLicenseFileLocation( value ); }
		}
		
		internal static bool getLocationWasSetByUser()
		{
			return Generator._locationWasSetByUser;
		}

		internal static string getLicenseFileLocation()
		{
			return Generator._licenseFileLocation;
		}

		internal static void setLicenseFileLocation(string value)
		{
			// Setting any value, even null, marks the location as user-chosen, so
			// OldGenerator.findLicense tries it before its assembly and directory fallbacks.
			Generator._locationWasSetByUser = true;
			Generator._licenseFileLocation = value;
		}
		
		public static void setRuntimeKey(String secret)
		{
			OldGenerator.setRuntimeKey(secret);
		}

		public static string GetVersion()
		{
			return XVersion.GetVersionNumber();
		}
	}
}
