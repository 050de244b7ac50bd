using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.utils.helpers;
using System;
using System.IO;

namespace ibex4.logging
{
    public class StreamHandler : Handler
	{
		Stream _stream = null;
        Formatter formatter = new LoggingTextFormatter();
		
        public StreamHandler(Stream s)
        {
            _stream = s;
        }
        
        /// <summary>
        /// Writes the formatted record followed by CR; a null record, formatter or stream is
        /// silently ignored.
        /// </summary>
        public override void publish(LogRecord lr)
		{
            if (lr == null || formatter == null || _stream == null)
            {
                return;
            }
            try
			{
				string fstr=formatter.format(lr);
				ByteHelper.write(_stream, fstr);
                ByteHelper.write(_stream, CR);
            }
            catch (ObjectDisposedException)
			{
				//rthis is ok... the stream is being disposed of
				//this can occur in a multi-threadec socket environment when a thread dies
				//before the response is sent
			}
            catch (System.Exception e)
            {
				throw new IbexException(e);
            }
		}
        
        /// <summary>
        /// The stream is deliberately left open, because the caller owns it.
        /// </summary>
        public override void close()
		{
			//spec says it shouldnt close stdout?!
        }
	}
}
