/*
 * Exceptions reported while parsing CSS for SVG. ParseException records the file, line and column,
 * and leaves getType to subclasses. ParseWarning reports Warning and ParseError reports Error.
 * UnexpectedEndOfFile and SyntaxError inherit Error, while FileError inherits Warning.
 * Constructors pass the message through IbexException's string-based constructors, so any inner
 * exception goes to InnerException, not the IbexException child.
 */
using System;

using ibex4.exceptions;

namespace ibex4.svg.css
{
	[Serializable]
	public abstract class ParseException: IbexException
	{
		private const string MSBuildErrorFormat = "{0}({1},{2}): {3} {4}: {5}";
		private string file;
		/// <summary>
		/// code is assigned by no constructor here, so getCode returns 0 unless a subclass
		/// overrides it.
		/// </summary>
		private int line, column, code;
		public abstract ParseExceptionType getType();
		/// <summary>
		/// Uses IbexException(string), so hasChild is false for every parse exception.
		/// </summary>
		public ParseException(string amessage, string afile, int aline, int acolumn):base(amessage)
		{
			file = afile;
			line = aline;
			column = acolumn;
		}
		/// <summary>
		/// The inner exception is carried as the standard InnerException.
		/// </summary>
		public ParseException(string amessage, string afile, int aline, int acolumn, System.Exception ainnerException):base(amessage, ainnerException)
		{
			file = afile;
			line = aline;
			column = acolumn;
		}
		public virtual int getCode()
		{
			return code;
		}
		public string getFile()
		{
			return file;
		}
		public int getLine()
		{
			return line;
		}
		public int getColumn()
		{
			return column;
		}
    }

    [Serializable]
    public class ParseWarning : ParseException
    {
        public ParseWarning(string message, string file, int line, int column)
            : base(message, file, line, column)
        {
        }
        public ParseWarning(string message, string file, int line, int column, Exception innerException)
            : base(message, file, line, column, innerException)
        {
        }

        public override ParseExceptionType getType()
        {
            return ParseExceptionType.Warning;
        }
    }
    [Serializable]
    public class ParseError : ParseException
    {
        public ParseError(string message, string file, int line, int column)
            : base(message, file, line, column)
        {
        }
        public ParseError(string message, string file, int line, int column, Exception innerException)
            : base(message, file, line, column, innerException)
        {
        }

        public override ParseExceptionType getType()
        {
            return ParseExceptionType.Error;
        }
    }

    [Serializable]
    public class UnexpectedEndOfFile : ParseError
    {
        public UnexpectedEndOfFile(string message, string file, int line, int column)
            : base(message, file, line, column)
        {
        }
        public UnexpectedEndOfFile(string message, string file, int line, int column, Exception innerException)
            : base(message, file, line, column, innerException)
        {
        }
    }

    /// <summary>
    /// Derives from ParseWarning, so getType reports Warning for file errors.
    /// </summary>
    [Serializable]
    public class FileError : ParseWarning
    {
        public FileError(string message, string file, int line, int column)
            : base(message, file, line, column)
        {
        }
        public FileError(string message, string file, int line, int column, Exception innerException)
            : base(message, file, line, column, innerException)
        {
        }
    }

    [Serializable]
    public class SyntaxError : ParseError
    {
        public SyntaxError(string message, string file, int line, int column)
            : base(message, file, line, column)
        {
        }
        public SyntaxError(string message, string file, int line, int column, Exception innerException)
            : base(message, file, line, column, innerException)
        {
        }
    }
}
