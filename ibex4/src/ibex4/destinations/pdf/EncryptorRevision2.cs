/*
 * Implements 40-bit RC4 PDF encryption (R 2, V 1), configured from a map holding user and owner
 * passwords and deny flags. The full constructor reads those options, builds the P permission word
 * and pads the user password. It then computes the document id, the O value and the U value in
 * that order, because the U step derives the file key from O, P and the id. encryptStream then
 * mixes that key with each object's number and encrypts stream bytes in place.
 */
using System.Security.Cryptography;
using System;
using System.Text;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
	class EncryptorRevision2 : EncryptorBase {
		/// <summary>
		/// Length in bytes of a padded password and of the O and U values.
		/// </summary>
		private const int ENC_LEN = 32;
		private string _userPassword;
		private string _ownerPassword;
		private byte[] _userPasswordBytes;
		private byte[] _ownerPasswordBytes;
		private byte[] _OValue;
		private byte[] _UValue;
		private byte[] _documentId;
		private byte[] _userPadded;
		public uint _pEntry;
		private bool _denyPrint;
		private bool _denyModify;
		private bool _denyExtract;
		/// <summary>
		/// Fixed 32-byte table that padString appends to short passwords; computeUValue also
		/// encrypts it on its own to form U.
		/// </summary>
		private static byte[] padding = new byte[] {
			40, 191, 78, 94, 78, 117, 138, 65, 100, 0, 78, 86, 255, 250, 1, 8,
			46, 46, 0, 182, 208, 104, 62, 128, 47, 12, 169, 254, 100, 83, 105, 122
		};
		public static uint PERMIT_BIT1 = 1;
		public static uint PERMIT_BIT2 = 2;
		public static uint PERMIT_PRINT = 4;
		public static uint PERMIT_MODIFY = 8;
		public static uint PERMIT_COPY_FROM = 16;
		public static uint PERMIT_ADD_MODIFY_ANNOTATIONS = 32;
		/// <summary>
		/// All 32 bits set; the P word starts here and permissions are removed by clearing bits.
		/// </summary>
		private static uint ToExp32 = 0xffffffff;
		private EncryptorRevision2()
			: base(2, 1) {
		}
		public EncryptorRevision2(DocumentBase doc, GenericMap attributes)
			: base(2, 1) {
			_userPassword = attributes.getString("user-password");
			_ownerPassword = attributes.getString("owner-password");
			// Missing passwords become empty strings, so later steps never see null and an empty
			// owner password can fall back to the user password.
			if (_userPassword == null) {
				_userPassword = "";
			}
			if (_ownerPassword == null) {
				_ownerPassword = "";
			}
			String sArg = attributes.getString("deny-print");
			// Only the exact string "true" sets a flag; null, "True" or any other value leaves it
			// off.
			if (("true".CompareTo(sArg)) == 0) {
				_denyPrint = true;
			}
			sArg = attributes.getString("deny-modify");
			if (("true".CompareTo(sArg)) == 0) {
				_denyModify = true;
			}
			sArg = attributes.getString("deny-extract");
			if (("true".CompareTo(sArg)) == 0) {
				_denyExtract = true;
			}
			_userPasswordBytes = ByteHelper.getBytes(_userPassword);
			_ownerPasswordBytes = ByteHelper.getBytes(_ownerPassword);

			// Bits 1 and 2 are always cleared; for example, denying print and extract gives
			// 0xFFFFFFFC & ~4 & ~16 = 0xFFFFFFE8.
			_pEntry = ToExp32;
			_pEntry &= ~PERMIT_BIT1;
			_pEntry &= ~PERMIT_BIT2;

			if (_denyPrint) {
				_pEntry &= ~PERMIT_PRINT;
			}
			if (_denyModify) {
				_pEntry &= ~PERMIT_MODIFY;
			}
			if (_denyExtract) {
				_pEntry &= ~PERMIT_COPY_FROM;
			}
			// The padded user password is kept because both the O value and the file key are built
			// from it.
			_userPadded = padString(_userPasswordBytes);
			// Order matters: createEncryptionKey, called from computeUValue, reads the document id
			// and _OValue, so both must exist first.
			computeDocumentId();
			computeOValue();
			computeUValue();
		}
		/// <summary>
		/// Only the document id is computed here; passwords, P, O, U and the key keep their
		/// defaults.
		/// </summary>
		public EncryptorRevision2(DocumentBase doc)
			: base(2, 1) {
			computeDocumentId();
		}
		/// <summary>
		/// Five bytes, matching the 40 bits reported by getKeyLengthBits; createEncryptionKey fills
		/// it.
		/// </summary>
		private byte[] _encryptionKey = new byte[5];
		public override byte[] getU() {
			return _UValue;
		}
		public override byte[] getO() {
			return _OValue;
		}
		public override uint getPEntry() {
			return _pEntry;
		}
		public override int getKeyLengthBits() {
			return 40;
		}
		public override byte[] getDocumentId() {
			return _documentId;
		}

		/// <summary>
		/// Derives the file key as an MD5 hash over the padded user password, the 32-byte O value,
		/// P as four little-endian bytes and the document id, and keeps the first 5 digest bytes.
		/// With a 16-byte id the hashed buffer is 32 + 32 + 4 + 16 = 84 bytes.
		/// </summary>
		private void createEncryptionKey() {
			byte[] padded = (byte[])_userPadded.Clone();
			MD5 md5 = new MD5CryptoServiceProvider();
			md5.Initialize();
			byte[] buf = new byte[padded.Length +
			_OValue.Length + 4 + _documentId.Length];
			int j = 0;
			Array.Copy(padded, 0, buf, j, padded.Length);
			j += padded.Length;
			Array.Copy(_OValue, 0, buf, j, _OValue.Length);
			j += _OValue.Length;
			// P is written low byte first, so 0xFFFFFFE8 becomes E8 FF FF FF.
			byte b0 = (byte)_pEntry;
			byte b1 = (byte)(_pEntry >> 8);
			byte b2 = (byte)(_pEntry >> 16);
			byte b3 = (byte)(_pEntry >> 24);

			buf[j++] = b0;
			buf[j++] = b1;
			buf[j++] = b2;
			buf[j++] = b3;

			Array.Copy(_documentId, 0, buf, j, _documentId.Length);

			byte[] digest = md5.ComputeHash(buf);
			Array.Copy(digest, 0, _encryptionKey, 0, _encryptionKey.Length);
		}
		/// <summary>
		/// Returns a new 32-byte array and leaves the input unchanged. A password of 32 bytes or
		/// more is cut to its first 32 bytes. A shorter one is followed by the start of the padding
		/// table, so a 5-byte password gets the first 27 table bytes.
		/// </summary>
		public byte[] padString(byte[] password) {
			byte[] padded = new byte[ENC_LEN];
			if (password.Length >= ENC_LEN) {
				Array.Copy(password, 0, padded, 0, ENC_LEN);
				return padded;
			}
			Array.Copy(password, 0, padded, 0, password.Length);
			Array.Copy(padding, 0, padded, password.Length, ENC_LEN - password.Length);
			return padded;
		}
		// O
		// A 32-byte string, based on both the owner and user passwords,
		// that shall be used in computing the encryption key and in deter-
		// mining whether a valid owner password was entered.
		private void computeOValue() {
			byte[] baToUse = null;
			// An empty owner password falls back to the padded user password, so O is then keyed
			// from the user password alone.
			if (_ownerPassword == null || _ownerPassword.Length == 0) {
				baToUse = (byte[])_userPadded.Clone();
			} else {
				baToUse = padString(_ownerPasswordBytes);
			}
			MD5 md5 = new MD5CryptoServiceProvider();
			md5.Initialize();
			// Only the first 5 bytes of the 16-byte MD5 digest become the RC4 key.
			byte[] start_key = md5.ComputeHash(baToUse);

			RC4.rc4_key key = new RC4.rc4_key();
			RC4 rc4 = new RC4();
			rc4.prepare_key(start_key, 5, key);
			// A copy is encrypted so that _userPadded stays intact for createEncryptionKey.
			byte[] cpy = (byte[])_userPadded.Clone();
			rc4.encrypt(cpy, cpy.Length, key);
			_OValue = cpy;
		}
		//pg 31
		private void computeUValue() {
			// Sets _encryptionKey first; U is the padding table RC4-encrypted with that key.
			createEncryptionKey();
			RC4.rc4_key key = new RC4.rc4_key();
			RC4 rc4 = new RC4();
			rc4.prepare_key(_encryptionKey, _encryptionKey.Length, key);
			// The static table is copied because rc4.encrypt changes the buffer it is given, which
			// here becomes _UValue.
			byte[] cpy = new byte[EncryptorRevision2.padding.Length];
			Array.Copy(EncryptorRevision2.padding, 0, cpy, 0, EncryptorRevision2.padding.Length);
			rc4.encrypt(cpy, cpy.Length, key);
			_UValue = cpy;
		}
		private void computeDocumentId() {
			StringBuilder sb = new StringBuilder();
			// Hashes the current local date and time as text, giving a 16-byte id.
			sb.AppendFormat(Convert.ToString(DateTime.Now));
			byte[] data = ByteHelper.getBytes(sb);
			_documentId = new MD5CryptoServiceProvider().ComputeHash(data);
		}
		public override byte[] encryptStream(PDFObject pdfObject, byte[] data) {
			// Builds a per-object key of 10 bytes: the 5 key bytes, then the low three bytes of
			// the object number in little-endian order, then the generation as two bytes.
			byte[] newkey = new byte[_encryptionKey.Length + 5];
			Array.Copy(this._encryptionKey, 0, newkey, 0, _encryptionKey.Length);
			int index = this._encryptionKey.Length;

			int n = pdfObject.getNumber();
			// The generation is fixed at zero for every object.
			int gen = 0;
			byte b0 = (byte)n;
			byte b1 = (byte)(n >> 8);
			byte b2 = (byte)(n >> 16);
			newkey[index++] = b0;
			newkey[index++] = b1;
			newkey[index++] = b2;
			b0 = (byte)gen;
			b1 = (byte)(gen >> 8);
			newkey[index++] = b0;
			newkey[index++] = b1;
			MD5 md5 = new MD5CryptoServiceProvider();
			// The first 10 of the 16 digest bytes overwrite newkey and become the RC4 key, so
			// object 7 gets MD5(key, 07 00 00 00 00) cut to 10 bytes.
			byte[] m2 = md5.ComputeHash(newkey);
			Array.Copy(m2, 0, newkey, 0, newkey.Length);

			RC4.rc4_key key = new RC4.rc4_key();
			RC4 rc4 = new RC4();
			rc4.prepare_key(newkey, newkey.Length, key);
			// Encrypts data in place and returns the same array, so the caller's buffer is
			// changed.
			rc4.encrypt(data, data.Length, key);

			return data;
		}
	}
}
