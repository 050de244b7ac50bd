/*
 * A parameterless exception type that carries no message or extra data.
 */
namespace ibex4.intermediateformat {
    
    using System;
    
    internal class InsufficientDataToContinueException : Exception {
        public InsufficientDataToContinueException() {
        }
    }
}
