/*
 * Signs and checks licence strings with RSA PKCS#1 signatures over the MD5 digest of their UTF-8
 * bytes. makeSignature loads a key pair in XML form from a fixed file and returns the signature as
 * Base64; checkSignature builds a key from the XML written into the method and verifies the
 * signature against it.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;


namespace torbera.licensing
{
	/// <summary>
	/// Summary description for Encrypt.
	/// </summary>
	internal class Encrypt
	{
		private static byte[] getHash( string license )
		{
			UTF8Encoding utf8 = new UTF8Encoding();
			//store licensestring in byte array.
			byte[] bytesOfLicense = utf8.GetBytes(license);
			//create an hash object
			
			byte[] hashValue = new MD5CryptoServiceProvider().ComputeHash( bytesOfLicense );
			return hashValue;
		}


		public static string makeSignature( string license )
		{
			byte[] hashValue = getHash(license);

			FileStream fs = new FileStream( @"d:\torbera\security\dotnet.private.key", FileMode.Open );
			StreamReader sr = new StreamReader( fs );
			string signatureBase64 = sr.ReadToEnd();

			RSACryptoServiceProvider RSAalg = new RSACryptoServiceProvider();
			RSAalg.FromXmlString( signatureBase64 );
			

			RSAPKCS1SignatureFormatter RSAFormatter = new RSAPKCS1SignatureFormatter();

			RSAFormatter.SetHashAlgorithm("MD5");
			RSAFormatter.SetKey(RSAalg);
			// If signing fails, the stack trace is printed and an empty string is returned.
			string sigB = "";

			try
			{
				byte [] signedHashValue = RSAFormatter.CreateSignature(hashValue);
				sigB = Convert.ToBase64String( signedHashValue );
			}
			catch( Exception e )
			{
				System.Console.WriteLine( e.StackTrace );
			}
			return sigB;
		}
		

		public static bool checkSignature( string license, string signatureBase64 )
		{
			bool result = false;
			byte[] hashValue = getHash(license);
			
			StringBuilder s = new StringBuilder();
			s.Append("<RSAKeyValue><Modulus>xo4IhTaNOwi8z95qVYa20kGlATlAokPw9mFktCe6pO6RR8Wp+q46ZHx4LYEAt8OPq8WjvCp8/qArWYe5s108aTfj6FUGbAvmfa22cFUgtBOGW9lk/6zk/6ZHNBFjO1HmIQ34fm45PniAn6OgyLamciwIRju/tQis/VDO1c6xzfc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

			RSACryptoServiceProvider RSAalg = new RSACryptoServiceProvider();

			string foo = s.ToString();

			RSAalg.FromXmlString( foo );

			RSAPKCS1SignatureDeformatter RSADeformatter = new RSAPKCS1SignatureDeformatter();
			RSADeformatter.SetHashAlgorithm("MD5");
			RSADeformatter.SetKey( RSAalg );

			// Malformed Base64, any other exception, or a signature that does not match all leave
			// result false.
			try
			{
				byte[] signedHashValue = Convert.FromBase64String( signatureBase64 );
				result = RSADeformatter.VerifySignature( hashValue, signedHashValue );
			}
			catch( Exception e )
			{
				System.Console.WriteLine( e.StackTrace );
			}
			return result;
		}
		
		
	}
}
