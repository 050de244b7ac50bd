/*
 * Signs and checks license text with RSA PKCS#1 signatures over an MD5 digest of the text's UTF-8
 * bytes. makeSignature loads a private key from an XML key file and returns the signature as
 * Base64. checkSignature uses a public key held in the code and reports whether a Base64 signature
 * matches.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ibex4.licensing {
	class Encrypt {
		/// <summary>
		/// Both methods hash through here, so signing and checking produce the same digest for the
		/// same text.
		/// </summary>
		private static byte[] getHash(string license) {
			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] encodedBytes = encoding.GetBytes(license);
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
			byte[] rawMessageDigest = md5Hasher.ComputeHash(encodedBytes);
			return rawMessageDigest;
		}
		public static string makeSignature(string license) {
			byte[] rawMessageDigest = getHash(license);
			//load the private key
			FileStream fs = new FileStream("d:\\torbera\\security\\dotnet.private.key", FileMode.Open);
			StreamReader sr = new StreamReader(fs);
			string strPrivateKey = sr.ReadToEnd();
			//load the key
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			rsa.FromXmlString(strPrivateKey);
			//use the key to make a signature
			RSAPKCS1SignatureFormatter formatter = new RSAPKCS1SignatureFormatter();
			// The digest is passed in already computed; the algorithm name only tells the
			// formatter which hash identifier to embed.
			formatter.SetHashAlgorithm("MD5");
			formatter.SetKey(rsa);

			string signatureBase64 = "";
			try {
				byte[] sig = formatter.CreateSignature(rawMessageDigest);
				signatureBase64 = Convert.ToBase64String(sig);
			} catch (Exception p_e) {
				Console.WriteLine(p_e.StackTrace);
			} finally {
			}
			return signatureBase64;
		}
		public static bool checkSignature(string license, string signatureBase64) {
			bool f = false;
			byte[] rawMessageDigest = getHash(license);
			StringBuilder sb = new StringBuilder();
			sb.Append("<RSAKeyValue><Modulus>xo4IhTaNOwi8z95qVYa20kGlATlAokPw9mFktCe6pO6RR8Wp+q46ZHx4LYEAt8OPq8WjvCp8/qArWYe5s108aTfj6FUGbAvmfa22cFUgtBOGW9lk/6zk/6ZHNBFjO1HmIQ34fm45PniAn6OgyLamciwIRju/tQis/VDO1c6xzfc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			String strPublicKey = sb.ToString();
			rsa.FromXmlString(strPublicKey);

			//now check the signature
			RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter();
			deformatter.SetHashAlgorithm("MD5");
			deformatter.SetKey(rsa);

			// Malformed Base64 or a verification error prints the trace and leaves the result
			// false.
			try {
				byte[] sig = Convert.FromBase64String(signatureBase64);
				f = deformatter.VerifySignature(rawMessageDigest, sig);
			} catch (Exception p_e) {
				Console.WriteLine(p_e.StackTrace);
			} finally {

			}
			return f;
		}
	}
}
