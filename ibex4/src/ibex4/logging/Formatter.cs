using System;

namespace ibex4.logging
{
    /// <summary>
    /// An Formatter object takes a <see cref="LogRecord"/>
    /// and converts it to a string.
    /// </summary>
    public abstract class Formatter
    {
        /// <summary>
        /// Format the given log record and return the formatted string.
        /// </summary>
        /// <param name="lr">The log record to format.</param>
        /// <returns>The formatted string.</returns>
        public abstract String format(LogRecord lr);
    }
}
