/*
 * RC4 stream cipher. prepare_key builds a 256-byte permutation from the key bytes into an rc4_key.
 * encrypt then XORs a buffer with the keystream in place, so the same call also decrypts.
 */
namespace ibex4.utils {

using System;

class RC4
{
	internal class rc4_key
	{
		public byte ax;
		public byte ay;
		public byte[] state = new byte[256];
	}

	private void swap_byte(ref byte x, ref byte y)
	{
		byte tmp;
		tmp = x;
		x = y;
		y = tmp;
	}

   	public void prepare_key(byte[] key_data_ptr, int key_data_len, rc4_key key)
    {
        byte t, u;
        byte[] state = key.state;
		UInt16 counter;

        for(counter = 0; counter < 256; counter++)
            state[counter] = (byte) counter;
        key.ax = 0;
        key.ay = 0;

        t = u = 0;
        counter = 0;
		// Key bytes are reused in turn through t, so key_data_len must be positive and no larger
		// than the key array.
		for (; counter < 256; counter++)
        {
            u = (byte)((key_data_ptr[t] + state[counter] + u) % 256);
            swap_byte(ref state[counter], ref state[u]);
            t = (byte)((t + 1) % key_data_len);
        }
    }

	const int buf_size = 1024;

	public void encrypt(byte[] buffer_ptr, int buffer_len, rc4_key key)
	{
		byte x = key.ax;
		byte y = key.ay;
		byte[] state = key.state;

		byte xorIndex;
		for (int counter = 0; counter < buffer_len; counter++)
		{
			x = (byte)((x + 1) % 256);
			y = (byte) ((state[x] + y) % 256);
			swap_byte(ref state[x], ref state[y]);
			xorIndex = (byte)((state[x] + state[y]) % 256);
			buffer_ptr[counter] ^= state[xorIndex];
		}

		// Storing the indices lets a later call continue the same keystream, so encrypting a
		// buffer in two chunks gives the same result as one call on the whole buffer.
		key.ax = x;
		key.ay = y;
	}
}
}
