/*
 * Builds the values a PDF writer needs for RC4 encryption with a 128-bit key under the standard
 * security handler, and encrypts stream bytes one object at a time. The attribute-taking
 * constructor reads the two passwords and the deny-* flags and folds the flags into the P
 * permission word. It then pads the user password to 32 bytes and derives the random document id,
 * the O value, the file key and the U value, in that order, because the key hashes O and the id
 * and U is encrypted with the key. The document-only constructor computes just the id. The getters
 * return these arrays as they are, and encryptStream derives a per-object RC4 key from the file
 * key and the object number.
 */
using System;
using System.Text;
using ibex4.logical;
using ibex4.collections;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Encryptor class for revisions 3 and 4 of the standard security handler.
    /// </summary>
    internal class EncryptorRevision3 : EncryptorBase 
    {

        /// <summary>
        /// Length in bytes of a padded password and of the O and U values; padString cuts or pads
        /// every password to this size.
        /// </summary>
        private const int ENC_LEN = 32;
        //md5 pad string
        private static byte [] padding = new byte[]{
			0x28, 0xBF, 0x4E, 0x5E,
			0x4E, 0x75, 0x8A, 0x41,
			0x64, 0x00, 0x4E, 0x56,
			0xFF, 0xFA, 0x01, 0x08,
			0x2E, 0x2E, 0x00, 0xB6,
			0xD0, 0x68, 0x3E, 0x80,
			0x2F, 0x0C, 0xA9, 0xFE,
			0x64, 0x53, 0x69, 0x7A
        };

        /// <summary>
        /// Also sizes _encryption_key when each instance is created, so 128 gives a 16-byte key,
        /// and that 16 sets the span of the 50 rehash rounds, the RC4 round keys and the per-object
        /// key input.
        /// </summary>
        public static int KEYLEN_BITS=128;

        private byte[] _encryption_key = new byte [KEYLEN_BITS / 8];
        private string _user_password;
        private string _owner_password;

        private byte[] _user_password_bytes;
        private byte[] _owner_password_bytes;

        /// <summary>
        /// Both O and U are 32 bytes long; only the first 16 bytes of U are filled, and the rest
        /// stay zero.
        /// </summary>
        private byte[] _O_value;
        private byte[] _U_value;

        private byte[] _document_id;
        private byte[] _user_password_padded;

        /// <summary>
        /// Permission word: it starts with every bit set except bits 1 and 2, and each requested
        /// deny flag then clears its own bit.
        /// </summary>
        public UInt32 _P_entry;

        private bool _deny_print;
        private bool _deny_print_high_resolution;
        private bool _deny_modify;
        private bool _deny_modify_annotations_and_fields;
        private bool _deny_extract;
        private bool _deny_extract_for_accessibility;
        private bool _deny_assembly;
        private bool _deny_fill_form_fields;

        /// <summary>
        /// Create a new encryptor based on the document and user settings in the
        /// provided attributes
        /// </summary>
        /// <param name="attributes">attributes from underlying document and the user's</param>
        public EncryptorRevision3(DocumentBase doc, GenericMap attributes)
            : base(3, 2)
        {
            _user_password = attributes.getString("user-password");
            _owner_password = attributes.getString("owner-password");

            // Missing passwords become empty strings so the byte conversion and padding below
            // always have input; an empty user password pads to the 32 pad bytes alone.
            if(_user_password==null)
            {
                _user_password="";
            }

            if(_owner_password==null)
            {
                _owner_password="";
            }

            // A flag is set only when the attribute is exactly the string "true"; any other value
            // or a missing attribute leaves the permission granted.
            _deny_print="true".Equals(attributes.getString("deny-print"));
            _deny_print_high_resolution="true".Equals(attributes.getString("deny-print-high-resolution"));

            _deny_modify="true".Equals(attributes.getString("deny-modify"));
            _deny_modify_annotations_and_fields="true".Equals(attributes.getString("deny-modify-annotations"));
            _deny_extract="true".Equals(attributes.getString("deny-extract"));
            _deny_extract_for_accessibility="true".Equals(attributes.getString("deny-extract-for-accessibility"));
            _deny_assembly="true".Equals(attributes.getString("deny-assembly"));
            _deny_fill_form_fields="true".Equals(attributes.getString("deny-fill-form-fields"));


            _user_password_bytes=ByteHelper.getBytes(_user_password);
            _owner_password_bytes=ByteHelper.getBytes(_owner_password);

            // 0xffffffff - 3 is 0xfffffffc, which has bits 1 and 2 (counting from 1) clear and all
            // others set; clearing bit 3 for deny-print then gives 0xfffffff8.
            _P_entry=(0xffffffffu-3);
            _P_entry=setBitIf(_P_entry,3,_deny_print);
            _P_entry=setBitIf(_P_entry,4,_deny_modify);
            _P_entry=setBitIf(_P_entry,5,_deny_extract);
            _P_entry=setBitIf(_P_entry,6,_deny_modify_annotations_and_fields);
            _P_entry=setBitIf(_P_entry,9,_deny_fill_form_fields);
            _P_entry=setBitIf(_P_entry,10,_deny_extract_for_accessibility);
            _P_entry=setBitIf(_P_entry,11,_deny_assembly);
            _P_entry=setBitIf(_P_entry,12,_deny_print_high_resolution);


            _user_password_padded=padString(_user_password_bytes);

            // Order matters: O is an input to the key hash, and U is RC4-encrypted with the
            // finished key.
            computeDocumentId();
            computeOValue();
            createEncryptionKey();
            //computeUValue must come after createEncryptionKey!
            computeUValue();
        }

        /// <summary>
        /// Only the random document id is created here; the passwords, O, U, P and the padded
        /// password keep their defaults, and the key array is allocated but never filled.
        /// </summary>
        public EncryptorRevision3(DocumentBase doc)
            : base(3, 2)
        {
            computeDocumentId();
        }

        /// <summary>
        /// Clears a bit numbered from 1 when deny is true and otherwise returns the word unchanged;
        /// for bit 3 the mask is 1&lt;&lt;2 = 4, so 0xfffffffc becomes 0xfffffff8.
        /// </summary>
        private UInt32 setBitIf(UInt32 initial, int bit, bool deny)
        {
            if(deny)
            {
            //http://www.adobe.com/devnet/acrobat/pdfs/pdf_reference_1-7.pdf
            //t ranges from 1 to 32. Turning that bit off means clear it in initial
                uint b=1u<<(bit-1);
                initial=initial &~b;
            }
            return initial;
        }

        public override byte [] getU()
        {
            return _U_value;
        }

        public override byte [] getO()
        {
            return _O_value;
        }

        public override UInt32 getPEntry()
        {
            return _P_entry;
        }

        public override byte[] getDocumentId()
        {
            return _document_id;
        }

        public override int getKeyLengthBits()
        {
            return KEYLEN_BITS;
        }

        
        /// <summary>
        /// Call after password algorithm has inited itself, initializes
        /// the encryption key
        /// </summary>
        void createEncryptionKey()
        {
            // MD5 runs over the padded user password (32 bytes), O (32), P as four bytes low byte
            // first, and the document id (16), 84 bytes in all; then 50 rounds each rehash the
            // first 16 bytes of the previous digest, and the last digest's first 16 bytes become
            // the key.
            byte[] padded_password=(byte[])_user_password_padded.Clone();
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            md5.Initialize();


            // P is serialized low byte first, so 0xfffffff8 becomes f8 ff ff ff.
            byte [] p={
                (byte)(_P_entry&0xff),
                (byte)((_P_entry>>8)&0xff),
                (byte)((_P_entry>>16)&0xff),
                (byte)((_P_entry>>24)&0xff)
            };

            byte [] hashMe=new byte[padded_password.Length+_O_value.Length+4+_document_id.Length];

            Array.Copy(padded_password,0,hashMe,0,padded_password.Length);
            Array.Copy  (_O_value,0,
                            hashMe,padded_password.Length,
                            _O_value.Length);
            Array.Copy   (p,0,
                            hashMe,padded_password.Length+_O_value.Length,
                            p.Length);
            Array.Copy  (_document_id,0,
                        hashMe,padded_password.Length+_O_value.Length+p.Length,
                        _document_id.Length);

            

            byte [] hashResult=md5.ComputeHash(hashMe);

            for(int i=0;i<50;++i)
            {
                byte[] hashResult2=md5.ComputeHash(hashResult,0,_encryption_key.Length);
                Array.Copy(hashResult2,hashResult,_encryption_key.Length);
            }

            //and load the results into the encryption key
            Array.Copy(hashResult,0,_encryption_key,0,_encryption_key.Length);
        }

        /// <summary>
        /// Returns a new 32-byte array holding either the first 32 bytes of a longer password or
        /// the password followed by the first 32-n pad bytes; a 5-byte password keeps its 5 bytes
        /// and takes pad bytes 0 to 26, and the input array is not changed.
        /// </summary>
        public byte[] padString(byte[] password)
        {
                byte[] result=new byte[ENC_LEN];
                if(password.Length>=ENC_LEN)
                {
                    Array.Copy(password,0,result,0,ENC_LEN);
                }
                else
                {
                    Array.Copy(password, 0, result, 0, password.Length);
                    Array.Copy(padding, 0, result, password.Length, ENC_LEN - password.Length);
                }
            return result;
        }

        /// <summary>
        /// Hashes the padded owner password, or the padded user password when the owner password is
        /// empty, and rehashes the first 16 digest bytes 50 times; it then RC4-encrypts a copy of
        /// the padded user password 20 times, with round r keyed by that digest with every byte
        /// XORed with r.
        /// </summary>
        void computeOValue()
        {
            byte [] tmp;
            
            if(_owner_password==null || _owner_password.Length==0)//if owner passwd empty use user passwd as owner passwd
            {
                tmp=padString(_user_password_bytes);
            }
            else
            {
                tmp=padString(_owner_password_bytes);
            }
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            md5.Initialize();
            byte [] hashResult=md5.ComputeHash(tmp);

            // Works on a clone so the 20 RC4 passes leave _user_password_padded intact, because
            // createEncryptionKey reads it afterwards.
            _O_value=(byte[])_user_password_padded.Clone();
           //few steps for this one too
            for(int i=0;i<50;i++)
            {
                // Only the length of _encryption_key (16) is used here; its contents are computed
                // later, in createEncryptionKey.
                byte [] next=md5.ComputeHash(hashResult,0,_encryption_key.Length);
                Array.Copy(next,hashResult,_encryption_key.Length);
            }

            byte [] xor_key=new byte[_encryption_key.Length];

            RC4 rc4=new RC4();
            RC4.rc4_key key=new RC4.rc4_key();

            for(int round=0;round<20;++round)
            {
                // Round 0 XORs with 0, so the first pass uses the digest itself; round 19 XORs
                // every byte with 19.
                byte tmp2=(byte)round;

                for(int j=0;j<_encryption_key.Length;++j)
                {
                    xor_key[j]=(byte)(hashResult[j]^tmp2);
                }
                rc4.prepare_key(xor_key, xor_key.Length, key);
                rc4.encrypt(_O_value, _O_value.Length, key);
            }
        }

        /// <summary>
        /// MD5 of the 32 pad bytes followed by the document id fills the first 16 bytes of U; those
        /// 16 bytes are then RC4-encrypted 20 times with the file key XORed with the round number,
        /// and bytes 16 to 31 remain zero.
        /// </summary>
        void computeUValue()
        {
            _U_value=new byte[ENC_LEN];

            RC4.rc4_key key=new RC4.rc4_key();
            RC4 rc4=new RC4();

            byte[] new_bytes=new byte[padding.Length];
            Array.Copy(padding,0,new_bytes,0,padding.Length);

            byte[] hashMe=new byte[padding.Length+_document_id.Length];
            Array.Copy(padding,hashMe,padding.Length);
            Array.Copy(_document_id,0,hashMe,padding.Length,_document_id.Length);

            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            md5.Initialize();
            byte[] hashResult=md5.ComputeHash(hashMe);

            Array.Copy(hashResult, 0, _U_value, 0, 16);

            for(int round=0;round<20;++round)
            {
                byte tmp=(byte)round;

                for(int j=0;j<_encryption_key.Length;++j)
                {
                    // The first 16 bytes of hashResult are reused as the round key; the digest is
                    // no longer needed once it has been copied into U.
                    hashResult[j]=(byte)(_encryption_key[j]^tmp);
                }

                rc4.prepare_key(hashResult,_encryption_key.Length, key);
                rc4.encrypt(_U_value,16, key);
            }
        }

        /// <summary>
        /// Each call replaces the id with 16 fresh random bytes, so it runs before the O, key and U
        /// steps that read it; calling it again afterwards would leave the key and U out of step
        /// with getDocumentId.
        /// </summary>
        void computeDocumentId()
        {
            //16 bytes from a cryptographic random source.
            byte [] data=new byte[16];
            using(System.Security.Cryptography.RNGCryptoServiceProvider rng=new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(data);
            }

            _document_id = data;
        }

        /// <summary>
        /// The per-object key is the 16-byte file key plus the three low bytes of the object number
        /// and two generation bytes, low byte first (21 bytes), hashed with MD5; the first
        /// min(21,16) = 16 digest bytes become the RC4 key. For example, object 0x012345 appends 45
        /// 23 01 00 00.
        /// </summary>
        public override byte[] encryptStream(PDFObject pdfObject, byte[] data)
        {
            byte [] key=new byte[_encryption_key.Length+5];
            Array.Copy(_encryption_key,0,key,0,_encryption_key.Length);
            int j = _encryption_key.Length;
            //three lo-order bytes of object number, low byte first
            int objnum=pdfObject.getNumber();

            // The generation is fixed at zero, so its two key bytes are always 00 00.
            int genification=0;//this is zero, 2 lo-order bytes of 'gen#'

            byte e=(byte)(objnum);
            byte f=(byte)(objnum>>8);
            byte g=(byte)(objnum>>16);

            key[j++]=e;
            key[j++]=f;
            key[j++]=g;

            //gen -- low byte first
            e=(byte)(genification);
            f=(byte)(genification>>8);

            key[j++]=e;
            key[j++]=f;

            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte [] hashResult=md5.ComputeHash(key);

            int rc4_key_size=Math.Min(_encryption_key.Length+5,16);
            Array.Copy(hashResult,0,key,0,rc4_key_size);

            RC4.rc4_key pdf_key=new RC4.rc4_key();
            RC4 pdf_crypt=new RC4();

            pdf_crypt.prepare_key(key, rc4_key_size, pdf_key);
            pdf_crypt.encrypt(data, data.Length, pdf_key);

            // Returns the same array that was passed in, after handing it to RC4 encrypt with its
            // full length.
            return data;
        }
    }
}
