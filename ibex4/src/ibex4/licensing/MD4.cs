using System;
using System.Text;

namespace ibex4.licensing {
	/// <summary>
	/// The MD4 message digest (RFC 1320), used to check the signature in a license file. The text
	/// is hashed as UTF-8, like the hash in Encrypt, and the digest is returned as 32 lower case hex
	/// digits.
	/// </summary>
	class MD4 {
		public string GetHexHashFromString(string s) {
			byte[] digest = getHash(Encoding.UTF8.GetBytes(s));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in digest) {
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		private static byte[] getHash(byte[] message) {
			// Padding: a 1 bit, zeros up to 56 bytes mod 64, then the bit length, low byte first.
			int padded_length = ((message.Length + 8) / 64 + 1) * 64;
			byte[] data = new byte[padded_length];
			Array.Copy(message, data, message.Length);
			data[message.Length] = 0x80;
			ulong bit_length = (ulong)message.Length * 8;
			for (int i = 0; i < 8; i++) {
				data[padded_length - 8 + i] = (byte)(bit_length >> (8 * i));
			}

			uint[] state = { 0x67452301, 0xefcdab89, 0x98badcfe, 0x10325476 };
			uint[] x = new uint[16];
			for (int block = 0; block < padded_length; block += 64) {
				for (int i = 0; i < 16; i++) {
					x[i] = BitConverter.ToUInt32(data, block + i * 4);
					if (!BitConverter.IsLittleEndian) {
						x[i] = (x[i] >> 24) | ((x[i] >> 8) & 0xff00) | ((x[i] << 8) & 0xff0000) | (x[i] << 24);
					}
				}
				uint a = state[0], b = state[1], c = state[2], d = state[3];

				// Round 1: F(x,y,z) = (x and y) or (not x and z).
				for (int i = 0; i < 16; i += 4) {
					a = rotl(a + ((b & c) | (~b & d)) + x[i], 3);
					d = rotl(d + ((a & b) | (~a & c)) + x[i + 1], 7);
					c = rotl(c + ((d & a) | (~d & b)) + x[i + 2], 11);
					b = rotl(b + ((c & d) | (~c & a)) + x[i + 3], 19);
				}
				// Round 2: G(x,y,z) = majority, plus 0x5a827999, words taken by column.
				for (int i = 0; i < 4; i++) {
					a = rotl(a + ((b & c) | (b & d) | (c & d)) + x[i] + 0x5a827999, 3);
					d = rotl(d + ((a & b) | (a & c) | (b & c)) + x[i + 4] + 0x5a827999, 5);
					c = rotl(c + ((d & a) | (d & b) | (a & b)) + x[i + 8] + 0x5a827999, 9);
					b = rotl(b + ((c & d) | (c & a) | (d & a)) + x[i + 12] + 0x5a827999, 13);
				}
				// Round 3: H(x,y,z) = x xor y xor z, plus 0x6ed9eba1, words in bit-reversed order.
				int[] order = { 0, 2, 1, 3 };
				foreach (int i in order) {
					a = rotl(a + (b ^ c ^ d) + x[i] + 0x6ed9eba1, 3);
					d = rotl(d + (a ^ b ^ c) + x[i + 8] + 0x6ed9eba1, 9);
					c = rotl(c + (d ^ a ^ b) + x[i + 4] + 0x6ed9eba1, 11);
					b = rotl(b + (c ^ d ^ a) + x[i + 12] + 0x6ed9eba1, 15);
				}
				state[0] += a;
				state[1] += b;
				state[2] += c;
				state[3] += d;
			}

			byte[] digest = new byte[16];
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) {
					digest[i * 4 + j] = (byte)(state[i] >> (8 * j));
				}
			}
			return digest;
		}

		private static uint rotl(uint value, int bits) {
			return (value << bits) | (value >> (32 - bits));
		}
	}
}
