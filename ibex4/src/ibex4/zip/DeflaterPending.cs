/*
 * A SharpZipLib PendingBuffer created with a 65536-byte size.
 */
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace ibex4.zip {
	class DeflaterPending : PendingBuffer {
		public DeflaterPending() : base(65536) { }
	}
}
