/*
 * Builds the PDF password-encryption values for one document and encrypts stream data with them.
 * The constructor reads the passwords and deny flags from the attributes, derives the permission
 * word, pads the user password, hashes the current time into a document id, computes O, and then
 * computes U, which also produces the 5-byte RC4 key that encryptStream combines with each object
 * number. The steps must run in this order: O needs the padded user password, and the key needs O,
 * the permission word and the document id.
 */
using System;

using xslfo.logical;
using xslfo.utils;
using xslfo.collections;
using xslfo.utils.helpers;
using xslfo.utils.RC4;

using torbera.destinations.pdf.primitives;


namespace torbera.destinations.pdf
{
	/// <summary>
	/// Summary description for Encryptor.
	/// </summary>
	internal class Encryptor
	{

		private string _userPassword;
		private string _ownerPassword;
		
		private byte[] _userPasswordBytes;
		private byte[] _ownerPasswordBytes;
		
		private byte[] _OValue;
		private byte[] _UValue;
		
		/// <summary>
		/// Five bytes, filled by createEncryptionKey from the start of an MD5 digest; encryptStream
		/// copies them to the front of each per-object key.
		/// </summary>
		private byte[] _encryptionKey = new byte[5];
		private byte[] _documentId;
		
		private const int ENC_LEN = 32;
		
		private byte[] _userPadded;
		
		/// <summary>
		/// Fixed 32-byte table. padString appends it to short passwords, and computeUValue encrypts
		/// a copy of the whole table to form U.
		/// </summary>
		private static byte[] padding = 
 	 	{	(byte)0x28, (byte)0xBF, (byte)0x4E, (byte)0x5E,
 	 		(byte)0x4E, (byte)0x75, (byte)0x8A, (byte)0x41,
 	 		(byte)0x64, (byte)0x00, (byte)0x4E, (byte)0x56,
 	 		(byte)0xFF, (byte)0xFA, (byte)0x01, (byte)0x08,
 	 		(byte)0x2E, (byte)0x2E, (byte)0x00, (byte)0xB6,
 	 		(byte)0xD0, (byte)0x68, (byte)0x3E, (byte)0x80,
 	 		(byte)0x2F, (byte)0x0C, (byte)0xA9, (byte)0xFE,
 	 		(byte)0x64, (byte)0x53, (byte)0x69, (byte)0x7A
 	 	};



		/// <summary>
		/// Permission word: it starts with all 32 bits set, and one bit is cleared for each denied
		/// action.
		/// </summary>
		public uint _pEntry;

		public static uint	PERMIT_BIT1       			= 0x00000001; //1
		public static uint	PERMIT_BIT2       			= 0x00000002; //2
		public static uint	PERMIT_PRINT      			= 0x00000004; //4
		public static uint	PERMIT_MODIFY     			= 0x00000008; //8
		public static uint	PERMIT_COPY_FROM  			= 0x00000010; //16
		public static uint	PERMIT_ADD_MODIFY_ANNOTATIONS 	= 0x00000020;//32

		private static uint ToExp32 = 0xffffffff;
		
		private bool _denyPrint;
		private bool _denyModify;
		private bool _denyExtract;
		
		


		private Encryptor()
		{

		}

		internal Encryptor( PDFDocumentBase doc, GenericMap attributes )
		{
			this._userPassword = attributes.getString("user-password");
			this._ownerPassword = attributes.getString("owner-password");
			
			// A missing user password becomes empty and a missing owner password reuses the user
			// password, so both are non-null from here on.
			if( _userPassword == null )
				_userPassword = "";
			if( _ownerPassword== null )
				_ownerPassword = _userPassword;

			String s;
			
			s = attributes.getString("deny-print");
			// Only the exact text true sets a flag; null or any other value leaves it false.
			if ( "true".CompareTo(s) == 0 ) 
				_denyPrint = true;
			
			s = attributes.getString("deny-modify");
			if ( "true".CompareTo(s) == 0 ) 
				_denyModify = true;
			
			s = attributes.getString("deny-extract");
			if ( "true".CompareTo(s) == 0 ) 
				_denyExtract = true;

			_userPasswordBytes = ByteHelper.getBytes(_userPassword);
			_ownerPasswordBytes = ByteHelper.getBytes(_ownerPassword);
			_pEntry = Encryptor.ToExp32;


			// the following bits must be cleared
			_pEntry &= ~Encryptor.PERMIT_BIT1;
			_pEntry &= ~Encryptor.PERMIT_BIT2;


			// Example: with deny-print alone, 0xFFFFFFFF becomes 0xFFFFFFFC after the two low bits
			// are cleared, then 0xFFFFFFF8 here.
			if (_denyPrint) {
				_pEntry &= ~Encryptor.PERMIT_PRINT;
			}   

			if (_denyModify) {
				_pEntry &= ~Encryptor.PERMIT_MODIFY;
			}

			if (_denyExtract) {
				_pEntry &= ~Encryptor.PERMIT_COPY_FROM;
			}
				
			
			_userPadded = padString(_userPasswordBytes);
			
			computeDocumentId();
			
			computeOValue();
			
			computeUValue();
			
		}
		
		/// <summary>
		/// Sets only the document id; the passwords, O, U and the permission word stay at their
		/// defaults with this constructor.
		/// </summary>
		internal Encryptor( PDFDocumentBase doc )
		{
			computeDocumentId();
		}

		public byte[] getUValue()
		{
			return _UValue;
		}

		public byte[] getOValue()
		{
			return _OValue;
		}
		
		public uint getPEntry()
		{
			return _pEntry;
		}

		public byte[] getDocumentId()
		{
			return _documentId;
		}


		private void createEncryptionKey()
		{
			byte[] loc_userPadded = (byte[])_userPadded.Clone();
			
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			md5.Initialize();
			


			// Input is the padded user password (32 bytes), O (32), the permission word as four
			// bytes with the lowest first, and the 16-byte document id, 84 bytes in all; the first
			// five digest bytes become the key.
			byte[] things_to_hash = new byte[_userPadded.Length +_OValue.Length+4+_documentId.Length];
			int  idx = 0;
			System.Array.Copy( loc_userPadded, 0, things_to_hash, idx, loc_userPadded.Length );
			idx += loc_userPadded.Length;
			System.Array.Copy( _OValue,0,things_to_hash,idx,_OValue.Length );
			idx+=_OValue.Length;
			
			
			byte b0; byte b1; byte b2; byte b3;
			
			// Lowest byte first: 0xFFFFFFF8 is stored as F8 FF FF FF.
			b0 = (byte)(this._pEntry  	   );
			b1 = (byte)(this._pEntry>>  8  );
			b2 = (byte)(this._pEntry>> 16  );
			b3 = (byte)(this._pEntry>> 24  );

			things_to_hash[idx++] = b0;
			things_to_hash[idx++] = b1;
			things_to_hash[idx++] = b2;
			things_to_hash[idx++] = b3;
			
			//  I have already called getID
			
			System.Array.Copy(
					_documentId,0,things_to_hash,idx,_documentId.Length);
			
			byte[] encKeyHash = md5.ComputeHash( things_to_hash );
			
			System.Array.Copy(
					encKeyHash,0,
					_encryptionKey,0,
					_encryptionKey.Length);
			
		}
		
		
		
		/// <summary>
		/// Always returns 32 bytes. A longer password is cut to its first 32 bytes, and a shorter
		/// one is followed by the start of the padding table: a 5-byte password gets 27 table
		/// bytes, and an empty one yields the table itself.
		/// </summary>
		public byte[] padString( byte[] password )
		{
			byte[] result = new byte[ENC_LEN];
			if( password.Length >= ENC_LEN ) 
				System.Array.Copy( password, 0, result, 0, ENC_LEN);
			else
			{
				System.Array.Copy( password,0,result,0,password.Length);
				System.Array.Copy( padding,0,result,password.Length,ENC_LEN-password.Length);
			}
			return result;
		}

		
		private void computeOValue()
		{
			byte[] ownerPadded = null;
			
			if ( _ownerPassword == null ) 
			{
				ownerPadded = (byte[])_userPadded.Clone();
			} 
			else 
			{
				ownerPadded = padString(_ownerPasswordBytes);
			}
			
			
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			md5.Initialize();
						
			// The owner key is the first five bytes of the MD5 of the padded owner password; RC4
			// with that key encrypts a copy of the padded user password, and the result is O.
			byte[] ownerPaddedHash = md5.ComputeHash( ownerPadded );
						
			RC4.rc4_key rc4Key = new RC4.rc4_key();	
			
			// O value means we use the owner password to decrypt a user
			// password
			RC4 rc4 = new RC4();

			rc4.prepare_key(ownerPaddedHash,5,rc4Key);

			byte[] target = (byte[])_userPadded.Clone();

			rc4.encrypt( target, target.Length, rc4Key);

			_OValue = target;
				
		}
		
		
		
		private void computeUValue()
		{
			
			createEncryptionKey();
			
			RC4.rc4_key rc4Key = new RC4.rc4_key();	
			RC4 rc4 = new RC4();

			// The key comes from createEncryptionKey just above, so O and the document id must
			// already exist.
			rc4.prepare_key( _encryptionKey, _encryptionKey.Length ,rc4Key);
			
			byte[] target = new byte[padding.Length];
			System.Array.Copy(padding,0,target,0,padding.Length);
			
			
			rc4.encrypt( target, target.Length, rc4Key);
			

			_UValue  = target;

		}
		
		
		private void computeDocumentId()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The id is the 16-byte MD5 of the current local date and time as text, so documents
			// built at the same clock reading get the same id.
			sb.AppendFormat( System.Convert.ToString(System.DateTime.Now), new object[0]);
			byte[] x = ByteHelper.getBytes(sb);
						
			this._documentId = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(x); 
			
		}
		

		public byte[] encryptStream(  PDFObject pdfObject, byte[] data )
		{
			// Per-object key input: the 5-byte document key, the low three bytes of the object
			// number with the lowest first, then generation zero as two bytes, 10 bytes in all.
			byte[] stuffToHash = new byte[10];
			

			System.Array.Copy( _encryptionKey,0,stuffToHash,0,_encryptionKey.Length );
			int idx = _encryptionKey.Length;
			int objNum = pdfObject.getNumber();
			int genNum = 0;
					
			byte b0; byte b1; byte b2;
			
			b0 = (byte)(objNum   );
			b1 = (byte)(objNum>> 8 );
			b2 = (byte)(objNum>> 16 );
					
			stuffToHash[idx++] = b0;
			stuffToHash[idx++] = b1;
			stuffToHash[idx++] = b2;
			
					
			b0 = (byte)(genNum    );
			b1 = (byte)(genNum>> 8);
						
			stuffToHash[idx++] = b0;
			stuffToHash[idx++] = b1;
			
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			
			byte[] t1 = md5.ComputeHash( stuffToHash );
			
			// The first 10 digest bytes replace the input and become this object's RC4 key.
			System.Array.Copy( t1, 0, stuffToHash, 0, stuffToHash.Length );
			
			RC4.rc4_key rc4Key = new RC4.rc4_key();	
			RC4 rc4 = new RC4();

			
			rc4.prepare_key( stuffToHash, stuffToHash.Length, rc4Key );
			// Encrypts data in place; the array returned is the one passed in.
			rc4.encrypt( data, data.Length, rc4Key );

			return data;
		}

	}
}
