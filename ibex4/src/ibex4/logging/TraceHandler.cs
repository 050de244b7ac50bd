/*
 * Writes each log record as formatted text to System.Diagnostics.Trace; null records are dropped,
 * and any error raised while formatting or writing is rethrown as IbexException.
 */
namespace ibex4.logging
{
	// specifies how records should be output
	public class TraceHandler : Handler
	{
		public override void publish(LogRecord lr)
		{
			if (lr == null || _formatter == null)
			{
				return;
			}

			try
			{
				System.Diagnostics.Trace.WriteLine(_formatter.format(lr));
			}
			catch (System.Exception x)
			{
				throw new ibex4.exceptions.IbexException(x);
			}
		}
		private Formatter _formatter = new LoggingTextFormatter();

		public override void close()
		{
		}
	}
}
