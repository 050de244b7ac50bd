/*
 * Base exception for the library. It can wrap a lower-level exception as a "child", held
 * separately from the standard InnerException. Only the single-argument Exception constructor sets
 * the child; every other constructor leaves it null, so hasChild returns false.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    public class IbexException : Exception
    {
        private Exception _child;

        /// <summary>
        /// The message becomes the child's type name, a space, then its message, e.g. "IOException
        /// Disk full"; a null child throws here.
        /// </summary>
        public IbexException(Exception child)
            : base(child.GetType().Name + " " + child.Message)
        {
            this._child = child;
        }
        public IbexException(string s) : base(s)
        {

        }
        public IbexException() { }
        /// <summary>
        /// Sets InnerException but not _child, so getChild and getException return null for
        /// exceptions built this way.
        /// </summary>
        public IbexException(string message, Exception inner_exception) : base(message, inner_exception) { }

        /// <summary>
        /// Use this for getting the type of the low level exception.
        /// </summary>
        public virtual Exception getException()
        {
            return this._child;
        }

        public bool hasChild()
        {
            return !(null == _child);
        }

        public Exception getChild()
        {
            return _child;
        }
        public virtual string getMessage()
        {
            return this.Message;
        }
    }
}
