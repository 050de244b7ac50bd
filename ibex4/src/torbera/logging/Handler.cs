/*
 * Abstract log sink whose subclasses publish records and close; the finalizer calls Dispose, which
 * suppresses further finalization.
 */
using System;

using xslfo.utils.helpers;

namespace torbera.logging
{
	/// <summary>
	/// Summary description for Handler.
	/// </summary>
	public abstract class Handler : IDisposable
	{
		public static readonly byte[] CR = ByteHelper.getBytes(" \n");
		public abstract void publish( LogRecord lr );
		public abstract void close();

		~Handler()
		{
			Dispose();
		}

		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
