/*
 * Provides named loggers kept in a static map, so each name yields one shared instance.
 * getLogger() returns the default one, which the static constructor creates at WARNING level. Each
 * logger starts with a ConsoleHandler. It filters a message by comparing its own level with the
 * message level, then builds a LogRecord and passes it to every non-null handler. Handler lists
 * belong to each logger, but all access goes through one static lock, so logging from different
 * loggers is serialized. Disposal, including from the finalizer, disposes and removes every
 * handler.
 */
using System;
using System.Text;
using ibex4.collections;

namespace ibex4.logging {
    public class Logger : IDisposable {
        /// <summary>
        /// Disposes the handlers. clearHandlers empties the list, so whichever of finalizer or
        /// explicit Dispose runs second finds nothing left.
        /// </summary>
        ~Logger() {
           this.Dispose();
        }
          private const String DEFAULT_LOGGER = "torbera";
          /// <summary>
          /// Name-to-Logger registry guarded by _loggersLock; nothing here removes entries.
          /// </summary>
          private static GenericMap _loggers = new GenericMap() ;
          private static byte[] _loggersLock = new byte[0];
          private String _name ;
          private String _messagePrefix ;
          private Level logLevel = Level.WARNING;
          /// <summary>
          /// Static, so this one lock guards the handler lists of every logger instance.
          /// </summary>
          private static byte[] _handlersLock = new byte [ 0 ] ;
          private GenericList _handlers = new GenericList() ;
          static Logger(){
          getLogger(DEFAULT_LOGGER).setLevel ( Level.WARNING ) ;
        }
        /// <summary>
        /// Looks up or creates under _loggersLock, so concurrent first requests for one name still
        /// produce a single instance.
        /// </summary>
        private static Logger getLogger(String name) {
            Logger logger       = null;
            bool   lockWasTaken = false;
            try {
                System.Threading.Monitor.Enter(_loggersLock = _loggersLock, ref lockWasTaken);
                logger = (Logger)_loggers[name];
                if (logger == null) {
                    logger = new Logger(name);
                    _loggers[name] = logger;
                }
            } finally {
                if (lockWasTaken) {
                    System.Threading.Monitor.Exit(_loggersLock = _loggersLock);
                }
            }
            return logger;
        }

        public static Logger getLogger() {
            return getLogger(DEFAULT_LOGGER);
        }
        /// <summary>
        /// Public, so a Logger built directly is not placed in the registry; every new instance
        /// gets one ConsoleHandler.
        /// </summary>
        public Logger(String name) {
            this._name = name;
            addHandler(new ConsoleHandler());
        }
        private Logger setMessagePrefix(String prefix) {
            this._messagePrefix = prefix;
            return this;
    
        }
        /// <summary>
        /// Values outside 0 to SEVERE are ignored and the previous level is kept; returns this for
        /// chaining.
        /// </summary>
        public Logger setLevel(Level level) {
            if (level >= 0 && level <= Level.SEVERE) {        
                        logLevel = level;
            }
            return this;
        }

        public void warningUnsupportedAttributeValue(String attributeName,String value)
        {
            warning("The attribute '"+attributeName+"' currently does not support the value '"+value+"'");
        }
        public void warning(String msg)  {
            warning(msg, null);
        }
        /// <summary>
        /// Every level method follows this pattern: a message is logged only when the logger's
        /// level is at or below the message's level, so raising the logger's level hides
        /// lower-level messages.
        /// </summary>
        public void warning(String msg, Exception ex) {
            if (logLevel <= Level.WARNING) {
                log(Level.WARNING, msg, ex);
            }
        }        
        public void warning(Exception ex) {
            if (logLevel <= Level.WARNING) {
                log(Level.WARNING, null, ex);
            }
        }
        public void severe(String msg) {
            severe(msg, null);
        }
        public void severe(String msg, Exception ex) {
            if (logLevel <= Level.SEVERE) {
                log(Level.SEVERE, msg, ex);
            }
        }
        public void severe(Exception ex) {
            if (logLevel <= Level.SEVERE) {
                log(Level.SEVERE, ex);
            }
        }

        // we want this one to always print
        public void always(String msg) {
            log(Level.ALWAYS, msg, null);
        }
        public Logger config(String msg) {
            return config(msg, null);
        }

        public Logger config(String msg, Exception ex) {
            if (logLevel <= Level.CONFIG) {
                log(Level.CONFIG, msg, ex);
            }
    
            return this;
        }
        public void fine(String msg) {
            fine(msg, null);
        }
        public void fine(String msg, Exception ex) {
            if (logLevel <= Level.FINE) {
                log(Level.FINE, msg, ex);
            }
        }
        public void finer(String msg) {
            finer(msg, null);
        }
        public void finer(String msg, Exception ex) {
            if (logLevel <= Level.FINER) {
                log(Level.FINER, msg, ex);
            }
        }
        public Logger info(String msg) {
            info(msg, null);
            return this;
        }
        public Logger info(Int64 number) {
            info(" "+number, null);
            return this;
        }
        public Logger info(StringBuilder msg) {
            info(msg.ToString(), null);
            return this;
        }
        public void info(String msg, Exception ex) {
            if (logLevel <= Level.INFO) {
                log(Level.INFO, msg, ex);
            }
        }

        public void debug(String msg)    {
           debug(msg, null);
        }
        /// <summary>
        /// Skips the level filter and records at INFO, so debug output appears whatever level is
        /// set.
        /// </summary>
        public void debug(String msg, Exception ex) {
            log(Level.INFO, msg, ex);
        }
       /// <summary>
       /// Checks for handlers under the lock and returns early if there are none; the finally still
       /// releases the lock on that return. It then builds the record outside the lock and
       /// publishes it under the lock again.
       /// </summary>
       private void log(Level level, String msg, Exception exception) {   
           bool lockWasTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockWasTaken);
                if ( _handlers.Count == 0 ) return ;
            } finally {
                if (lockWasTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
            // A prefix with no message becomes the whole message. Otherwise it is joined with one
            // space, so prefix "[x]" and "hello" give "[x] hello".
            if (_messagePrefix != null) {
                // if there's nothing there then nothing functional changes ( it just looks bad )
                if (msg == null) {
                    msg = _messagePrefix;
                } else {
                    msg = _messagePrefix + " " + msg;
                }
            }
    
            LogRecord lr = new LogRecord(level, msg, exception);
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockTaken);
                for ( int i = 0 ; i < _handlers.Count ; i ++ )
                {
                    Handler h = (Handler) _handlers[i] ;
                    if ( h != null)
                    {
                        h.publish(lr);
                    }
                }
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
        }
        /// <summary>
        /// Used for exception-only calls: the message is just the prefix, which is null when none
        /// is set.
        /// </summary>
        private void log(Level level, Exception exception) {
    
            bool lockWasTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockWasTaken);
                if ( _handlers.Count == 0 ) return ;
            } finally {
                if (lockWasTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
           
            String msg = _messagePrefix;
            
            LogRecord lr = new LogRecord(level, msg, exception);
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockTaken);
                for ( int i = 0 ; i < _handlers.Count ; i ++ )
                {
                    Handler h = (Handler) _handlers[i] ;
                    if ( h != null)
                    {
                        h.publish(lr);
                    }
                }
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
        }
        /// <summary>
        /// Appends under the static lock and returns this for chaining.
        /// </summary>
        public Logger addHandler(Handler h)
        {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockTaken);
                _handlers.push_back(h);
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
            return this;
        }
        /// <summary>
        /// Disposes each handler and then empties the list, both under the static lock, so handlers
        /// removed here have already been disposed.
        /// </summary>
        public Logger clearHandlers()
        {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(_handlersLock = _handlersLock, ref lockTaken);
                foreach(Handler h in _handlers)
                {
                    h.Dispose();
                }   
                _handlers.clear();
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(_handlersLock = _handlersLock);
                }
            }
            return this;

        }

        public void Dispose()
        {
            clearHandlers();
        }
    }
}
