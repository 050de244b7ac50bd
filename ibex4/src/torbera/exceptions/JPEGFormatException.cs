/*
 * Exception for JPEG format errors, carrying an optional file name and message.
 */
using System;
namespace torbera.exceptions {

    [Serializable]
    public class JPEGFormatException : ImageFormatException {

        public JPEGFormatException(string fileName, string s)
            : base (fileName,s){ }

        /// <summary>
        /// Passes null as the file name to the base constructor.
        /// </summary>
        public JPEGFormatException(string error)
            : base(null, error){ }
    }

}
