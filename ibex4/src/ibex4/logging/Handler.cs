/*
 * Abstract base for log handlers: subclasses implement publish and close, and the finalizer's call
 * to Dispose suppresses further finalization.
 */
using System;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.logging
{
    /// <summary>
    /// Summary description for Handler.
    /// </summary>
    public abstract class Handler : IDisposable
    {
		~Handler() 
		{
			Dispose();
		}

		public virtual void Dispose() 
		{
			GC.SuppressFinalize(this);
		}

        /// <summary>
        /// The bytes ByteHelper produces for a space followed by a line feed.
        /// </summary>
        public static readonly byte[] CR = ByteHelper.getBytes(" \n");

        public abstract void publish(LogRecord lr);

        public abstract void close();

    }
}
