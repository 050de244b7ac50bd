/*
 * Exception for PNG format errors; its one constructor requires a file name and message.
 */
using System;

namespace torbera.exceptions {

    [Serializable]
    public class PNGFormatException : ImageFormatException {

        public PNGFormatException(string fileName,string s)
            : base (fileName,s)
        {
        }

    }

}
