/*
 * Publishes each log record as formatted text to a stream, followed by CR. A disposed stream makes
 * publishing quietly do nothing, while any other failure is rethrown wrapped in a
 * TORBERAException.
 */
using System;
using System.IO;
using xslfo.utils.helpers;
using torbera.exceptions;

namespace torbera.logging
{

    public class StreamHandler : Handler
    {
        private Stream _stream;
        private Formatter formatter = new LoggingTextFormatter();

        public StreamHandler(Stream s)
        {
            _stream = s;
        }

        public override void publish(LogRecord lr)
        {
            // A null record, formatter or stream turns publish into a no-op instead of an error.
            if ((lr == null) || (this.formatter == null) || (_stream == null))
                return;
            try
            {
                String s = this.formatter.format(lr);
                ByteHelper.write(_stream, s);
                ByteHelper.write(_stream, CR);
            }
            catch (System.ObjectDisposedException)
            {

            } 
            catch (Exception e)
            {
                throw new TORBERAException(e);
            }

        }

        /// <summary>
        /// Closing does nothing, so the stream given to the constructor is left open.
        /// </summary>
        public override void close()
        {

        }
    }
}
