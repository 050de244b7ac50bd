using System;

namespace torbera.logging{
	/// <summary>
	/// Subclasses decide how one log record is turned into text.
	/// </summary>
	public abstract class Formatter{
		public abstract String format(LogRecord lr);
	}
}
