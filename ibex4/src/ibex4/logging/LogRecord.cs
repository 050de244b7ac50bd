using System;

namespace ibex4.logging {
    /// <summary>
    /// One logged message: its level, text and exception, either of which may be null. Created
    /// by the Logger and passed to each Handler.
    /// </summary>
    public class LogRecord {
        private Level _level;
        private String _message;
        private Exception _exception;

        public LogRecord(Level level, String message, Exception exception) {
            _level = level;
            _message = message;
            _exception = exception;
        }

        public Level getLevel() {
            return _level;
        }

        public String getMessage() {
            return _message;
        }

        public Exception getException() {
            return _exception;
        }
    }
}
