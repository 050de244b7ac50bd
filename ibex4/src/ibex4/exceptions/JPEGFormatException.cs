using System;

namespace ibex4.exceptions
{
	/// <summary>
	/// Signals an error while parsing a JPEG file entity.
	/// </summary>
	[Serializable]
	public class JPEGFormatException : ImageFormatException
	{
		/// <summary>
		/// Initializes a new instance of the JPEGFormatException class.
		/// </summary>
		/// <param name="fileName">The file name with error</param>
		/// <param name="s">The associated error string</param>
		public JPEGFormatException(string fileName, string s) : base(fileName, s)
		{
		}

		/// <summary>
		/// Constructs a new JPEGFormatException with the specified detail message.
		/// </summary>
		/// <param name="error">The detail message</param>
		public JPEGFormatException(string error) : base(null, error)
		{
		}
	}
}
