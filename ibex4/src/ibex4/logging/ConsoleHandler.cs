/*
 * Writes each log record to the console as text from its formatter, and writes a closing line on
 * close; a null record is skipped.
 */
using System;

namespace ibex4.logging
{
    /// <summary>
    /// Summary description for ConsoleHandler.
    /// </summary>
    public class ConsoleHandler : Handler
    {
        Formatter formatter = new LoggingTextFormatter();
        /// <summary>
        /// Static, so every ConsoleHandler shares this one lock.
        /// </summary>
        static private readonly byte[] lock_ = new byte[0];
        public override void publish(LogRecord lr)
        {
            if (lr==null || formatter==null)
                return;
            lock (lock_) {
                Console.WriteLine(formatter.format(lr));
            }
        }

        public override void close()
        {
            lock (lock_) {
                Console.WriteLine("Log closed");
            }
        }
    }
}
