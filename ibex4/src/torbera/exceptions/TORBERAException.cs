/*
 * Defines the renderer's exception types. TORBERAException can wrap another exception, which
 * getException and getChild both return, and PaginationException and ImageFormatException build on
 * it. The other types derive directly from Exception.
 */
using System;

namespace torbera.exceptions
{
	[Serializable]
	public class TORBERAException : Exception
	{
		private Exception _child = null;

		/// <summary>
		/// The child must not be null, because its type name and message are read to build the base
		/// message; an IOException with message "x" yields "IOException x".
		/// </summary>
		public TORBERAException(Exception child) : base(child.GetType().Name + " " + child.Message)
		{
			this._child = child;
		}

		public TORBERAException(string s) : base(s)
		{
		}

		public virtual Exception getException()
		{
			return _child;
		}

		public bool hasChild()
		{
			return (null == _child) ? false : true;
		}

		public Exception getChild()
		{
			return this._child;
		}

		public virtual string getMessage()
		{
			return Message;
		}
	}

	[Serializable]
	public class EvaluationExpiredException : Exception
	{
		public EvaluationExpiredException() : base()
		{
		}
	}
	[Serializable]
	public class UpgradeRequiredException : Exception
	{
		public UpgradeRequiredException(string msg) : base(msg)
		{
		}
	}

	[Serializable]
	public class PaginationException : TORBERAException
	{
		public PaginationException(Exception child) : base(child)
		{
		}

		public PaginationException(string s) : base(s)
		{
		}
	}
	[Serializable]
	public class ImageFormatException : TORBERAException
	{
		private string _fileName = null;

		public ImageFormatException(string fileName, string s) : base(s)
		{
			this._fileName = fileName;
		}

		/// <summary>
		/// Prefixes the file name when one was given, e.g. "File:a.png bad header"; a null file
		/// name returns the plain message.
		/// </summary>
		public override string getMessage()
		{
			if (_fileName != null)
			{
				return "File:" + this._fileName + " " + base.getMessage();
			}
			return base.getMessage();
		}
	}

	[Serializable]
	public class BadPropertyAccessException : Exception
	{
		private Type _calledOn = null;

		public BadPropertyAccessException(Type calledOn) : base("")
		{
			this._calledOn = calledOn;
		}

		/// <summary>
		/// Built on each read instead of using the empty base message; without a type the text ends
		/// after the fixed phrase.
		/// </summary>
		public override string Message
		{
			get 
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("attempted to access sub-property of non-compound type ");
				if (_calledOn != null)
				{
					sb.Append("\"").Append(_calledOn.Name).Append("\"");
				}
				return sb.ToString();
			}
		}
	}
}
