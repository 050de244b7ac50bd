/*
 * IbexException subtype whose constructor only forwards the message to the base.
 */
using System;

namespace ibex4.exceptions
{
	[Serializable()]
    public class UpgradeRequiredException : IbexException
    {
        public UpgradeRequiredException(string msg) : base(msg) { }
    }
}
