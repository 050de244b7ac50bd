/*
 * Exception for GIF format errors, carrying an optional file name and message.
 */
using System;
namespace torbera.exceptions {

    [Serializable]
    public class GIFFormatException : ImageFormatException {

        public GIFFormatException(string fileName, string s)
            : base(fileName, s) { }

        /// <summary>
        /// Passes null as the file name to the base constructor.
        /// </summary>
        public GIFFormatException(string error)
            : base(null, error){ }
    }
}
