/*
 * Produces the values for a password-protected PDF: from the user and owner passwords and three
 * deny attributes it builds the permission word, the O and U entries and a five-byte key, then
 * encrypts each stream with a key derived for that object. The full constructor computes these in
 * a fixed order, because each value feeds the next. The constructor taking only the document
 * computes just the document id. MD5 does the hashing and RC4 the encryption; RC4 transforms the
 * buffer it is given in place.
 */
namespace ibex4.destinations.pdf
{
    using ibex4.collections;
    using ibex4.destinations.pdf.primitives;
    using ibex4.logical;
    using ibex4.utils;
    using ibex4.utils.helpers;
    using System;
    using System.Security.Cryptography;
    using System.Text;

    internal class Encryptor
    {
        /// <summary>
        /// Thirty-two fixed bytes that padString appends to short passwords and that computeUValue
        /// encrypts as a whole to form the U value.
        /// </summary>
        private static byte[] padding = new byte[] { 40, 0xbf, 0x4e, 0x5e, 0x4e, 0x75, 0x8a, 0x41, 100, 0, 0x4e, 0x56, 0xff, 250, 1, 8, 
            0x2e, 0x2e, 0, 0xb6, 0xd0, 0x68, 0x3e, 0x80, 0x2f, 12, 0xa9, 0xfe, 100, 0x53, 0x69, 0x7a };
        private const int ENC_LEN = 0x20;
        private byte[] _documentId;
        /// <summary>
        /// Five bytes, so every key built from it is 40 bits; createEncryptionKey fills it from the
        /// first five MD5 bytes.
        /// </summary>
        private byte[] _encryptionKey = new byte[5];
        private bool _denyExtract;
        private bool _denyModify;
        private bool _denyPrint;
        private byte[] _OValue;
        private string _ownerPassword;
        private byte[] _ownerPasswordBytes;
        /// <summary>
        /// Permission word returned by getPEntry. It starts with all bits set and loses one bit for
        /// each denied right, e.g. deny-print alone gives 0xFFFFFFF8.
        /// </summary>
        public uint _pEntry;
        private byte[] _userPadded;
        private string _userPassword;
        private byte[] _userPasswordBytes;
        private byte[] _UValue;
        /// <summary>
        /// Permission bit masks. A deny attribute clears only PRINT, MODIFY or COPY_FROM; BIT1 and
        /// BIT2 are cleared in every case, and the annotation bit is never cleared here.
        /// </summary>
        public static uint PERMIT_ADD_MODIFY_ANNOTATIONS = 0x20;
        public static uint PERMIT_BIT1 = 1;
        public static uint PERMIT_BIT2 = 2;
        public static uint PERMIT_COPY_FROM = 0x10;
        public static uint PERMIT_MODIFY = 8;
        public static uint PERMIT_PRINT = 4;
        /// <summary>
        /// All 32 bits set, the starting value for the permission word.
        /// </summary>
        private static uint ToExp32 = uint.MaxValue;

        private Encryptor()
        {
        }

        /// <summary>
        /// Only the document id is computed here; O and U stay null and no key is derived from any
        /// password.
        /// </summary>
        internal Encryptor(DocumentBase doc)
        {
            this.computeDocumentId();
        }

        internal Encryptor(DocumentBase doc, GenericMap attributes)
        {
            this._userPassword = attributes.getString("user-password");
            this._ownerPassword = attributes.getString("owner-password");
            // Missing passwords become empty strings, so the byte conversion and padding below
            // never get null.
            if (this._userPassword == null)
            {
                this._userPassword = "";
            }
            if (this._ownerPassword == null)
            {
                this._ownerPassword = "";
            }
            string str = attributes.getString("deny-print");
            // String.CompareTo returns nonzero for a null argument, so a missing attribute leaves
            // the right allowed.
            if ("true".CompareTo(str) == 0)
            {
                this._denyPrint = true;
            }
            str = attributes.getString("deny-modify");
            if ("true".CompareTo(str) == 0)
            {
                this._denyModify = true;
            }
            str = attributes.getString("deny-extract");
            if ("true".CompareTo(str) == 0)
            {
                this._denyExtract = true;
            }
            this._userPasswordBytes = ByteHelper.getBytes(this._userPassword);
            this._ownerPasswordBytes = ByteHelper.getBytes(this._ownerPassword);
            // Worked through: 0xFFFFFFFF with bits 1 and 2 cleared is 0xFFFFFFFC; denying all
            // three rights then gives 0xFFFFFFE0.
            this._pEntry = ToExp32;
            this._pEntry &= ~PERMIT_BIT1;
            this._pEntry &= ~PERMIT_BIT2;
            if (this._denyPrint)
            {
                this._pEntry &= ~PERMIT_PRINT;
            }
            if (this._denyModify)
            {
                this._pEntry &= ~PERMIT_MODIFY;
            }
            if (this._denyExtract)
            {
                this._pEntry &= ~PERMIT_COPY_FROM;
            }
            // The order is required: computeOValue reads _userPadded, and computeUValue's key
            // hashes _userPadded, _OValue and _documentId, so running it any earlier would hit a
            // null array.
            this._userPadded = this.padString(this._userPasswordBytes);
            this.computeDocumentId();
            this.computeOValue();
            this.computeUValue();
        }

        /// <summary>
        /// Hashes the text of the current local date and time with MD5, giving a 16-byte id that
        /// also becomes part of the key.
        /// </summary>
        private void computeDocumentId()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(Convert.ToString(DateTime.Now), new object[0]);
            byte[] bytes = ByteHelper.getBytes(builder);
            MD5 md = new MD5CryptoServiceProvider();
            this._documentId = md.ComputeHash(bytes);
        }

        /// <summary>
        /// Builds O by taking the MD5 of the padded owner password, or of the padded user password
        /// when no owner password is given. The first five hash bytes become the RC4 key, which
        /// then encrypts a copy of the padded user password.
        /// </summary>
        private void computeOValue()
        {
            byte[] buffer = null;
            if ((this._ownerPassword == null) || (this._ownerPassword.Length == 0))
            {
                // A clone, because RC4 works in place and _userPadded is needed again below and in
                // createEncryptionKey.
                buffer = (byte[]) this._userPadded.Clone();
            }
            else
            {
                buffer = this.padString(this._ownerPasswordBytes);
            }
            MD5 md = new MD5CryptoServiceProvider();
            md.Initialize();
            byte[] key = md.ComputeHash(buffer);
            RC4.rc4_key rc_key = new RC4.rc4_key();
            RC4 rc = new RC4();
            // Only the first 5 of the 16 hash bytes form the key.
            rc.prepare_key(key, 5, rc_key);
            byte[] data = (byte[]) this._userPadded.Clone();
            rc.encrypt(data, data.Length, rc_key);
            this._OValue = data;
        }

        /// <summary>
        /// Derives the document key first, then encrypts a copy of the 32-byte padding table with
        /// it; the copy leaves the static table unchanged for later calls.
        /// </summary>
        private void computeUValue()
        {
            this.createEncryptionKey();
            RC4.rc4_key rc_key = new RC4.rc4_key();
            RC4 rc = new RC4();
            rc.prepare_key(this._encryptionKey, this._encryptionKey.Length, rc_key);
            byte[] dst = new byte[padding.Length];
            Array.Copy(padding, 0, dst, 0, padding.Length);
            rc.encrypt(dst, dst.Length, rc_key);
            this._UValue = dst;
        }

        /// <summary>
        /// Hashes 32 bytes of padded user password, the 32-byte O value, the permission word as 4
        /// bytes and the 16-byte id, 84 bytes in all, and keeps the first five hash bytes as the
        /// key.
        /// </summary>
        private void createEncryptionKey()
        {
            byte[] array = (byte[]) this._userPadded.Clone();
            MD5 md = new MD5CryptoServiceProvider();
            md.Initialize();
            byte[] dst = new byte[(array.Length + this._OValue.Length) + 4 + this._documentId.Length];
            int destinationIndex = 0;
            Array.Copy(array, 0, dst, destinationIndex, array.Length);
            destinationIndex += array.Length;
            Array.Copy(this._OValue, 0, dst, destinationIndex, this._OValue.Length);
            destinationIndex += this._OValue.Length;
            // Low byte first, so 0xFFFFFFFC is written as FC FF FF FF.
            byte p_byte0 = (byte) this._pEntry;
            byte p_byte1 = (byte) (this._pEntry >> 8);
            byte p_byte2 = (byte) (this._pEntry >> 0x10);
            byte p_byte3 = (byte) (this._pEntry >> 0x18);
            dst[destinationIndex++] = p_byte0;
            dst[destinationIndex++] = p_byte1;
            dst[destinationIndex++] = p_byte2;
            dst[destinationIndex++] = p_byte3;
            Array.Copy(this._documentId, 0, dst, destinationIndex, this._documentId.Length);
            byte[] sourceArray = md.ComputeHash(dst);
            Array.Copy(sourceArray, 0, this._encryptionKey, 0, this._encryptionKey.Length);
        }

        /// <summary>
        /// Builds a 10-byte buffer from the 5-byte key, the low 3 bytes of the object number and a
        /// 2-byte generation. It hashes that buffer with MD5 and uses the first 10 hash bytes as
        /// the RC4 key. The caller's array is encrypted in place and returned.
        /// </summary>
        public byte[] encryptStream(PDFObject pdfObject, byte[] data)
        {
            byte[] buffer = new byte[10];
            Array.Copy(this._encryptionKey, 0, buffer, 0, this._encryptionKey.Length);
            int destinationIndex = this._encryptionKey.Length;
            int object_number = pdfObject.getNumber();
            // The generation is always 0 here.
            int generation_number = 0;
            // Only the low three bytes are used, lowest first; e.g. object 300 is written as 2C 01
            // 00.
            byte byte0 = (byte) object_number;
            byte byte1 = (byte) (object_number >> 8);
            byte byte2 = (byte) (object_number >> 0x10);
            buffer[destinationIndex++] = byte0;
            buffer[destinationIndex++] = byte1;
            buffer[destinationIndex++] = byte2;
            byte0 = (byte) generation_number;
            byte1 = (byte) (generation_number >> 8);
            buffer[destinationIndex++] = byte0;
            buffer[destinationIndex++] = byte1;
            MD5 md = new MD5CryptoServiceProvider();
            byte[] sourceArray = md.ComputeHash(buffer);
            // Overwrites the buffer with the first 10 of the 16 hash bytes, which become the
            // per-object key.
            Array.Copy(sourceArray, 0, buffer, 0, buffer.Length);
            RC4.rc4_key rc_key = new RC4.rc4_key();
            RC4 rc = new RC4();
            rc.prepare_key(buffer, buffer.Length, rc_key);
            rc.encrypt(data, data.Length, rc_key);
            return data;
        }

        public byte[] getDocumentId()
        {
            return this._documentId;
        }

        public uint getPEntry()
        {
            return this._pEntry;
        }

        public byte[] getUValue()
        {
            return this._UValue;
        }

        public byte[] getOValue()
        {
            return this._OValue;
        }

        /// <summary>
        /// Always returns 32 bytes. Longer passwords are cut to their first 32 bytes, and shorter
        /// ones are followed by the start of the padding table; e.g. a 3-byte password is followed
        /// by padding bytes 0 to 28.
        /// </summary>
        public byte[] padString(byte[] password)
        {
            byte[] dst = new byte[0x20];
            if (password.Length >= 0x20)
            {
                Array.Copy(password, 0, dst, 0, 0x20);
            }
            else
            {
                Array.Copy(password, 0, dst, 0, password.Length);
                Array.Copy(padding, 0, dst, password.Length, 0x20 - password.Length);
            }
            return dst;
        }
    }
}
