using System;

namespace ibex4.exceptions
{
	/// <summary>
	/// Signals an error while parsing a GIF file entity.
	/// </summary>
	[Serializable]
	public class GIFFormatException : ImageFormatException
	{
		/// <summary>
		/// Initializes a new instance of the GIFFormatException class.
		/// </summary>
		/// <param name="fileName">The file name with error</param>
		/// <param name="s">The associated error string</param>
		public GIFFormatException(string fileName, string s) : base(fileName, s)
		{
		}

		/// <summary>
		/// Constructs a new GIFFormatException with the specified detail message.
		/// </summary>
		/// <param name="error">The detail message</param>
		public GIFFormatException(string error) : base(null, error)
		{
		}
	}
}
