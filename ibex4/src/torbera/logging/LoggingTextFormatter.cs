/*
 * Turns a log record into one text entry. The entry holds the level and a colon, then the message,
 * then the exception's type, message, stack trace and inner-exception chain. A SEVERE record with
 * no exception gets a note saying so instead.
 */
using System;

namespace torbera.logging {
	
	internal class LoggingTextFormatter : Formatter {
		
		private System.Text.StringBuilder buffer;

		public override string format(LogRecord lr) {
			if (buffer == null) {
				buffer = new System.Text.StringBuilder();
			} else {
				buffer.Length = 0;
			}
			buffer.Append(LevelTranslator.translate(lr.getLevel()));
			// The colon only follows a level that translated to non-empty text, so an empty
			// translation starts the entry with the message.
			if (buffer.Length > 0) {
				buffer.Append(":");
			}
			string msg = lr.getMessage();
			if (msg != null) {
				buffer.Append(msg);
			}
			Exception ex = lr.getException();
			if (ex == null) {
				if (lr.getLevel() == Level.SEVERE) {
					buffer.Append("\nNo exception information");
				}
			} else {
				buffer.Append("\nException:" + ex.GetType().Name + " " + ex.Message);
				buffer.Append("\n" + ex.StackTrace);
				// print nested exception
				for (var processed = ex.InnerException; processed != null; processed = processed.InnerException) {
					buffer.Append("\ninner exception:" + processed.GetType().Name + " " + processed.Message);
				}
			}
			return buffer.ToString();
		}
	}
}
