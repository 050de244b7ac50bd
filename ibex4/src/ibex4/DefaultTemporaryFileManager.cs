namespace ibex4
{
	/// <summary>
	/// Summary description for DefaultTemporaryFileManager.
	/// </summary>
	public class DefaultTemporaryFileManager : ITemporaryFileManager{
		/// <summary>
		/// Path.GetTempFileName creates an empty file on disk each call, so the caller owns and
		/// must delete it.
		/// </summary>
		public string getFileName(){
			string retval = null;
			retval = System.IO.Path.GetTempFileName();
			return retval;
		}

	}
}
