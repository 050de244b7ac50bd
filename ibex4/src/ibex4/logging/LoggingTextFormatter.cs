/*
 * Formats a LogRecord as one text block: the translated level and a colon, then the message. For
 * an exception it adds the type name, message and stack trace, followed by each inner exception's
 * type and message. One StringBuilder is kept per formatter and cleared on each call instead of
 * being reallocated.
 */
using System;
using System.Text;

namespace ibex4.logging {
    internal class LoggingTextFormatter: Formatter {     
        public override String format(LogRecord lr) {
            if (buffer == null) {
                buffer = new StringBuilder();
            } else {
                buffer.Length = 0;
            }
            
           
            buffer.Append(LevelTranslator.translate( lr.getLevel()));
            // The colon is added only if the level translated to non-empty text, so an empty level
            // leaves the message without a prefix.
            if (buffer.Length > 0) {
                buffer.Append(":");
            }
            String msg = lr.getMessage();
            if (msg != null) {
                buffer.Append(msg);
            }
            Exception ex = lr.getException();
            if (ex != null) {
                buffer.Append("\nException:" + ex.GetType().Name +" " +ex.Message );
                buffer.Append("\n" + ex.StackTrace  );
                for (Exception exc = ex.InnerException; exc != null; exc = exc.InnerException) {
                    buffer.Append("\ninner exception:" + exc.GetType().Name +" " +exc.Message);
                }
            }
            return buffer.ToString();
        }
        private StringBuilder buffer ; 
    }
}
