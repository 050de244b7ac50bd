using System.IO;

namespace ibex4 {
    /// <summary>
    /// With this interface you can be sure that you program will clean
    /// up after itself.
    /// </summary>
    public interface ITemporaryFileManager {
        /// <summary>
        /// Returns a new file which does not exist yet. Use
        /// File.CreateNew() if you want to be sure of it not being
        /// taken over by someone else.
        /// </summary>
        string getFileName();
    }
}
