namespace ibex4
{
	/// <summary>
	/// Summary description for DefaultTemporaryFileManager.
	/// </summary>
	public class DefaultTemporaryFileManager : ITemporaryFileManager{
		/// <summary>
		/// A random name in the temporary folder; no file is created, so the caller may create
		/// it with FileMode.CreateNew and must delete it.
		/// </summary>
		public string getFileName(){
			string retval = null;
			retval = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
			return retval;
		}

	}
}
