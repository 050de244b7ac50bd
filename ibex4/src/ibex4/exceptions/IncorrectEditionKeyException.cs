/*
 * IbexException subtype that only forwards a message to its base.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    public class IncorrectEditionKeyException : IbexException
    {
        public IncorrectEditionKeyException(string msg) : base(msg) { }
    }
}
