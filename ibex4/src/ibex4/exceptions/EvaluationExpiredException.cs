/*
 * Parameterless IbexException subtype that carries no message or extra state.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    public class EvaluationExpiredException : IbexException
    {
        public EvaluationExpiredException() { }
    }
}
