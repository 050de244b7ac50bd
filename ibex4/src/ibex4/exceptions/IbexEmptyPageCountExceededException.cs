/*
 * Internal IbexException subtype that only passes its message string to the base.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    class IbexEmptyPageCountExceededException : IbexException
    {
        public IbexEmptyPageCountExceededException(String s)
            : base(s)
        {
        }
    }
}
