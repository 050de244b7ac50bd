/*
 * Gives the directories the svg code resolves paths against: the executable's directory, falling
 * back to the current directory, and the current directory both as a directory and as a file URI.
 */
namespace ibex4.svg
{
    using System;
    using System.IO;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;

    internal class ApplicationContext
    {
		public static DirectoryInfo ExecutableDirectory
		{
			get
			{
				DirectoryInfo di;
				// If the ExecutablePath isn't accessible due to security restrictions
				// this class will fall back to the current directory.
				try
				{
					FileIOPermission fsp = new FileIOPermission(PermissionState.None);
					fsp.AllLocalFiles = FileIOPermissionAccess.Read;
					fsp.Assert();

					di = new FileInfo(Application.ExecutablePath).Directory;
				}
				catch (ArgumentException)
				{
					di = new DirectoryInfo(Directory.GetCurrentDirectory());
				}
				catch (SecurityException)
				{
					di = new DirectoryInfo(Directory.GetCurrentDirectory());
				}
				return di;
			}
		}

		public static DirectoryInfo DocumentDirectory
		{
			get
			{
				return new DirectoryInfo(Directory.GetCurrentDirectory());
			}
		}

		public static Uri DocumentDirectoryUri
		{
			get
			{
				string sUri = DocumentDirectory.FullName + "/";
				sUri = "file://" + sUri.Replace("\\", "/");
				return new Uri(sUri);
			}
		}
	}
}
