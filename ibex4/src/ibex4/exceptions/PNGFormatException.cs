/*
 * ImageFormatException subtype, so its message gets the same file-name prefix.
 */
using System;
using ibex4.logical;

namespace ibex4.exceptions
{
    [Serializable]
    public class PNGFormatException : ImageFormatException
    {
        public PNGFormatException(string fileName, string s) : base(fileName,s) { }
    }
}
