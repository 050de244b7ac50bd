namespace ibex4.utils.helpers
{
	using System;
	using System.IO;
	using System.Reflection;

	using ibex4.collections;

	using ibex4.logging;

	/// <summary>
	/// Provides some helper methods for file IO
	/// </summary>
    internal class IOHelper 
	{
		private static GenericList _possibleLocations;

		/// <summary>
		/// Prevents being instantiated
		/// </summary>
		private IOHelper()
		{
		}

		/// <summary>
		/// Gets the current working directory
		/// </summary>
		/// <returns>current work dir</returns>
		public static string currentDir()
		{
			string currentDir = Directory.GetCurrentDirectory();
			if (!currentDir.EndsWith("/"))
			{
				currentDir += "/";
			}
			return currentDir;
		}
		/// <summary>
		/// Takes houses/5.jpg and turns it into c:/current/houses/5.jpg
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public static string makeRooted(string file)
		{
			if (isPathRooted(file))
			{
				return file;
			}
			string cd = currentDir();
			if (!cd.EndsWith("/") && !cd.EndsWith("\\")) 
			{
				cd+="/";
			}
			cd += file;
			return cd;
		}
		/// <summary>
		/// Keeps everything up to and including the last separator, with backslashes turned into
		/// "/". E.g. "C:\a\b.xml" gives "C:/a/". Input without a separator gives "".
		/// </summary>
		public static string stripFileNameLeavingPath(string path)
		{
			if (path == null)
			{
				return null;
			}
			int c1 = path.LastIndexOf("/");
			int c2 = path.LastIndexOf("\\");
			// find the latest character that is a path seperator
			int curText = System.Math.Max(c1,c2);
			path = path.Substring(0,curText+1);
			path = path.Replace('\\','/');
			return path;
		}

		/// <summary>
		/// Finds the drive that the current directory is on
		/// </summary>
		/// <returns>a String, like "C:", that is the current drive</returns>
		public static string currentDrive() 
		{
			// Returns the first two characters of the current directory, or "" when it is shorter
			// than two.
			string curDir = currentDir();
			if (curDir == null || curDir.Length <= 1)
			{
				return "";
			}
			else
			{
				// return the first 2 character of the current directory, "C:"
				return curDir.Substring(0,2);
			}
		}

		public static bool isPathRooted(string path)
		{
			// if path == null, then this returns false
			if (path == null || path.Length < 1)
			{
				return false;
			}

			bool rooted = System.IO.Path.IsPathRooted(path);
			if (rooted)
			{
				return rooted;
			}
			if (path.StartsWith("file://") || path.StartsWith("http"))
			{
				return true;
			}
			return rooted;
		}

		/// <summary>
		/// Tells us whether or not a file exists
		/// </summary>
		/// <param name="name">the path to the file</param>
		/// <returns>whether the file exists</returns>
		public static bool FileExists(string name)
		{
			return File.Exists(name);
		}

		/// <summary>
		/// Deletes a file; a file that does not exist is not an error.
		/// </summary>
		public static void deleteFile(string name)
		{
			File.Delete(name);
		}

		/// <summary>
		/// Grabs all the possible locations where resources can be stored.
		/// </summary>
		/// <returns>a list of possible resource directories</returns>
		public static GenericList fileLocations()
		{
			// this is a threading and synchronization lock.
			lock(_lock)
			{
				if (_possibleLocations == null)
				{
					_possibleLocations = new GenericList();
					Assembly assembly=null;

					String file=null;
					try
					{
						assembly = System.Reflection.Assembly.GetAssembly(typeof(IOHelper));
						if (assembly != null)
						{
							file = assembly.Location;
							if (file != null)
							{
								System.IO.FileInfo f = new System.IO.FileInfo(file);
								String location = f.DirectoryName;
								// No duplicate check is needed because the list is still empty
								// here.
								_possibleLocations.push_back(location);
							}
						}
					}
					catch 
					{
					}

					try
					{
						assembly = System.Reflection.Assembly.GetCallingAssembly();
						file = assembly.Location;
						if (file != null)
						{
							System.IO.FileInfo f = new System.IO.FileInfo(file);
							String location = f.DirectoryName;
							if (!_possibleLocations.Contains(location))
							{
								_possibleLocations.push_back(location);
							}
						}
					}
					catch
					{
					}

					try
					{
						assembly = System.Reflection.Assembly.GetEntryAssembly();
						file = assembly.Location;
						if (file != null)
						{
							System.IO.FileInfo f = new System.IO.FileInfo(file);
							String location = f.DirectoryName;
							if (!_possibleLocations.Contains(location))
							{
								_possibleLocations.push_back(location);
							}
						}
					}
					catch 
					{
					}

					try
					{
						assembly = System.Reflection.Assembly.GetExecutingAssembly();
						file = assembly.Location;
						if (file != null)
						{
							System.IO.FileInfo f = new System.IO.FileInfo(file);
							String location = f.DirectoryName;
							if (!_possibleLocations.Contains(location))
							{
								_possibleLocations.push_back(location);
							}
						}
					}
					catch 
					{
					}

					try
					{
						file = Environment.CurrentDirectory;
						if (file != null)
						{
							String location = file;
							if (!_possibleLocations.Contains(location))
							{
								_possibleLocations.push_back(location);
							}
						}
					}
					catch
					{
					}

					try
					{
						file = Environment.SystemDirectory;
						if (file != null)
						{
							String location = file;
							if (!_possibleLocations.Contains(location))
							{
								_possibleLocations.push_back(location);
							}
						}
					}
					catch
					{
					}
				}
			}

			return _possibleLocations;
		}
		/// <summary>
		/// Static field initializers run before any static method, so the lock object exists
		/// although it is declared last.
		/// </summary>
		private static byte[] _lock = new byte[0];
    }
}
