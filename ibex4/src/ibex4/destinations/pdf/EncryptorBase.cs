/*
 * Defines what a PDF encryption handler must supply: the O and U values, the P permission entry,
 * the key length, the document id and per-object stream encryption. It also keeps the V and R
 * numbers passed to its constructor.
 */
using System.Security.Cryptography;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.utils.helpers;
namespace ibex4.destinations.pdf {
	abstract class EncryptorBase {
		private int _V;
		protected int _R;
		public abstract byte[] getO();
		public abstract byte[] getU();
		public abstract int getKeyLengthBits();
		public abstract uint getPEntry();
		public abstract byte[] encryptStream(PDFObject pdfObject, byte[] data);
		public abstract byte[] getDocumentId();
		protected EncryptorBase(int revision, int v) {
			_V = v;
			_R = revision;
		}
		public int getV() {
			return _V;
		}
		public int getR() {
			return _R;
		}
	}
}
