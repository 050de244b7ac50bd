using System;
using torbera.exceptions;

namespace torbera.logging
{
    public class TraceHandler : Handler
    {
        private Formatter _formatter = new LoggingTextFormatter();

        /// <summary>
        /// A null record is ignored; any failure while formatting is wrapped in TORBERAException and
        /// rethrown.
        /// </summary>
        public override void publish(LogRecord lr)
        {
            if (lr == null || _formatter == null)
                return;
            try
            {
                // The formatted text is not used or written anywhere here.
                _formatter.format(lr);
            }
            catch (Exception any)
            {
                throw new TORBERAException(any);
            }
        }

        public override void close()
        {
        }
    }
}
