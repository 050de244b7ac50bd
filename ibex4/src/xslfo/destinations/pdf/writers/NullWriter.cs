using torbera.destinations.pdf;
using xslfo.interfaces;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>Class to use when you need to handle the case of the object
	/// passed to the writer wasn't a formatting object, but shouldn't cause
	/// an error.
	/// </summary>
	/// <remarks>
	/// To use this class, call NullWriter.getInstance() to obtain an instance
	/// to use.
	/// </remarks>
	internal class NullWriter : IPDFWriter
	{
		/// <summary>
		/// The private constructor and the static field keep a single shared instance, reached
		/// through getInstance.
		/// </summary>
		private NullWriter() { }
		public static NullWriter getInstance()
		{
			return _instance;
		}
		private static NullWriter _instance = new NullWriter();
		/// <summary>
		/// Accepts any page and object, including null, and writes nothing.
		/// </summary>
		public void write(PDFPage page, object obj) { }
	}
}
