/*
 * Internal IbexException subtype with empty, message-only and message-plus-inner-exception
 * constructors, and no state of its own.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    class IbexSvgException : IbexException
    {
        public IbexSvgException(String s)
            : base(s)
        {
        }

        public IbexSvgException(String s, Exception ex) : base(ex)
        {
        }

        public IbexSvgException()
            : base()
        {
        }
    }
}
