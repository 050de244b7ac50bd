/*
 * Holds an embedded font program as a PDF stream object, which is in one of three states. It
 * starts with raw bytes from setData. It becomes trimmed after a subclass calls setTrimmedData and
 * setTrimmed, and Flate-compressed after compress. writeAsPDF has the subclass add length entries
 * for the current state, writes the dictionary, then streams the matching byte array.
 */
using System;
using System.IO;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.fonts;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf.fonts {
	abstract class EmbeddedFontFile : PDFDictionary {
		protected EncryptorRevision2 _encryptor;
		private bool _trimmed;
		protected byte[] _rawData;
		protected byte[] _trimmedData;
		protected int _uncompressedLength;
		protected byte[] _compressedData;
		protected bool _compressed;
		protected abstract void addLengthEntries(bool trimmed);
		public abstract Name getPDFNameKey();
		protected void setTrimmed(bool value) {
			_trimmed = value;
		}

		public void setData(byte[] rawData) {
			_rawData = rawData;
		}
		public void setEncryptor(EncryptorRevision2 e) {
			_encryptor = e;
		}
		public override void writeAsPDF(RenderingContext rc) {
			rc.openObject(getNumber());

			// Length entries are added before the map is written so that the dictionary describes
			// the same bytes the stream branch below picks.
			addLengthEntries(_trimmed);
			rc.startMap();
			this.writeOutTheEntriesInTheMap(rc);
			rc.endMap();
			rc.startStream();

			if (!_trimmed) {
				rc.writeStreamPotentiallyEncrypted(this, _rawData);
			} else {
				if (_compressed) {
					rc.writeStreamPotentiallyEncrypted(this, _compressedData);
				} else {
					rc.writeStreamPotentiallyEncrypted(this, _trimmedData);
				}
			}
			rc.endStream();
			rc.closeObject();
		}
		/// <summary>
		/// Writes the low 32 bits of n big-endian; for example, 0x0102 becomes 00 00 01 02.
		/// </summary>
		protected void writeLong(MemoryStream os, long n) {
			byte[] buf = new byte[4];
			buf[0] = (byte)(n >> 24);
			buf[1] = (byte)(n >> 16);
			buf[2] = (byte)(n >> 8);
			buf[3] = (byte)n;
			ByteHelper.write(os, buf);
		}
		protected void writeShort(MemoryStream os, short n) {
			byte[] buf = new byte[2];
			buf[0] = (byte)(n >> 8);
			buf[1] = (byte)n;
			ByteHelper.write(os, buf);
		}
		/// <summary>
		/// Does nothing unless the data is trimmed and not yet compressed. Afterwards _trimmedData
		/// is null, and only _compressedData and _uncompressedLength describe the font.
		/// </summary>
		public void compress() {
			if (!_trimmed) {
				return;
			}
			if (_compressed) {
				return;
			}
			_uncompressedLength = _trimmedData.Length;
			_compressedData = Flate.compress(_trimmedData);
			_trimmedData = null;
			_compressed = true;
		}
		/// <summary>
		/// Copies the first len bytes into a new array; a len beyond bytes.Length makes Array.Copy
		/// throw.
		/// </summary>
		protected void setTrimmedData(byte[] bytes, int len) {
			_trimmedData = new byte[len];
			Array.Copy(bytes, 0, _trimmedData, 0, len);
		}
	}
}
