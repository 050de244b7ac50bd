using System.Linq;

namespace ibex4.zip {
/// <summary>
/// Interface to compute a data checksum used by checked input/output streams.
/// A data checksum can be updated one byte at a time or with a byte array
/// and after each update the checksum value can be acessed using
/// <code>Value</code> property.
/// 
/// Using the same checksum object for computing checksums on
/// different data is less efficient than creating a new
/// checksum object for each data set.
/// </summary>
interface IChecksum {
    /// <summary>
    /// Returns the data checksum computed so far.
    /// </summary>
    long Value { get; }

    /// <summary>
    /// Resets the data checksum as if no update was ever called.
    /// </summary>
    void Reset();

    /// <summary>
    /// Adds one byte to the data checksum.
    /// </summary>
    /// <param name="bval">the data value to add. The high byte of the int is ignored.</param>
    void Update(int bval);

    /// <summary>
    /// Updates the data checksum with the bytes taken from the array.
    /// </summary>
    /// <param name="buffer">buffer an array of bytes</param>
    void Update(byte[] buffer);

    /// <summary>
    /// Adds the byte array to the data checksum.
    /// </summary>
    /// <param name="buf">the buffer which contains the data</param>
    /// <param name="off">the offset in the buffer where the data starts</param>
    /// <param name="len">the length of the data</param>
    void Update(byte[] buf, int off, int len);
}
}
