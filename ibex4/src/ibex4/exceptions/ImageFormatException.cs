/*
 * IbexException that remembers the file name of a bad image and puts it in front of the base
 * message.
 */
using System;
using ibex4.logical;

namespace ibex4.exceptions
{
    [Serializable]
    public class ImageFormatException : IbexException
    {
        private string _fileName;
        public ImageFormatException(string fileName, string s) : base(s)
        {
            _fileName = fileName;
        }
        public override string getMessage()
        {
            // For file "a.png" and base message "bad header" this gives "File:a.png bad header"; a
            // null name returns the base message alone.
            if (_fileName != null)
            {
                return "File:" + _fileName + " " + base.getMessage();
            }
            return base.getMessage();
        }
    }
}
