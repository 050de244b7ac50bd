namespace xslfo.utils
{
    /// <summary>
    /// rc4 encryption
    /// </summary>
    internal class RC4
    {
        private const int buf_size = 1024;

        private void swap_byte(ref byte x, ref byte y)
        {
            var tmp = x;
            x = y;
            y = tmp;
        }

        /// <summary>
        /// Resets the state to the identity and x and y to 0, replacing any earlier key.
        /// key_data_len must be above zero (modulo by zero throws) and no larger than the array.
        /// index1 is a byte, so only the first 256 key bytes are ever used.
        /// </summary>
        public void prepare_key(byte[] key_data_ptr, // input
            int key_data_len, // input
            rc4_key key)
        {
            // input/output
            byte index1;
            byte index2;
            byte[] state;
            // A short rather than a byte, so that the loops can reach 256 and end; a byte counter
            // would wrap and never exit.
            short counter; // throwaway

            state = key.state;
            for (counter = 0; counter < 256; counter++)
            {
                state[counter] = (byte)counter;
            }
            key.x = 0;
            key.y = 0;
            index1 = 0;
            index2 = 0;
            for (counter = 0; counter < 256; counter++)
            {
                index2 = (byte)((key_data_ptr[index1] + state[counter] + index2)%256);
                swap_byte(ref state[counter], ref state[index2]);
                index1 = (byte)((index1 + 1)%key_data_len);
            }
        }

        /// <summary>
        /// Works in place, and the same call also decrypts. x, y and state are saved back into key,
        /// so consecutive calls continue one keystream. Starting over needs prepare_key again.
        /// </summary>
        public void encrypt(byte[] buffer_ptr, // input/output
            int buffer_len, // input
            rc4_key key)
        {
            byte x;
            byte y;
            byte[] state;

            x = key.x;
            y = key.y;
            state = key.state;
            {
                byte xorIndex;
                int counter;

                for (counter = 0; counter < buffer_len; counter++)
                {
                    x = (byte)((x + 1)%256);
                    y = (byte)((state[x] + y)%256);
                    swap_byte(ref state[x], ref state[y]);

                    xorIndex = (byte)((state[x] + state[y])%256);
                    buffer_ptr[counter] ^= state[xorIndex];
                }
            }
            key.x = x;
            key.y = y;
        }

        internal class rc4_key
        {
            public byte x, y;
            public byte[] state = new byte[256];
        }
    }
}
