/*
 * Writes each non-null log record to the console through a text formatter, serialising writes and
 * the closing message with one lock shared by every instance.
 */
using System;

namespace torbera.logging
{
	/// <summary>
	/// Summary description for ConsoleHandler.
	/// </summary>
	public class ConsoleHandler : Handler
	{
		private static byte[] lock_ = new byte [0];
		private Formatter formatter = new LoggingTextFormatter();
		
		public override void publish( LogRecord lr )
		{
			if ( lr != null && formatter != null)
			{
				lock(lock_)
				{
					Console.WriteLine(formatter.format(lr));
				}
			}
		}

		public override void close()
		{
			lock(lock_)
			{
				Console.WriteLine("Log closed");
			}
		}
	}
}
