/*
 * Logging handler that appends each formatted record, followed by CR, to a named file through a 1
 * KB buffered stream. It flushes after every record unless the constructor is told not to.
 * Dispose, close and the finalizer all go through the same flush-and-close path.
 */
using System;
using System.IO;
using ibex4.exceptions;

namespace ibex4.logging
{
	/// <summary>
	/// A handler that writes to a file, no options, no nothing.
	/// </summary>
	public class FileHandler : Handler, IDisposable
	{


		private BufferedStream _outputStream=null;

		private void openFile(string fileName)
		{
			try
			{
                // FileMode.Append keeps any existing log content; a failure to open is rethrown
                // wrapped in IbexException.
                _outputStream=
					new BufferedStream(new FileStream (fileName,FileMode.Append,FileAccess.Write)
					,1024);
			}
			catch(Exception e)
			{
				throw new IbexException(e);
			}
		}

		/// <summary>
		/// Any exception thrown by Dispose during finalization is swallowed.
		/// </summary>
		~FileHandler()
		{
			try
			{
				Dispose();
			}
			catch(Exception)
			{
			}
		}
		
		private Formatter _formatter=new LoggingTextFormatter();
		private bool _flushEveryRecord=true;


		public FileHandler(string fileName)
		{
			openFile(fileName);
		}

		public FileHandler(string fileName,bool flushEveryRecord)
		{
			openFile(fileName);
			_flushEveryRecord=flushEveryRecord;
		}


		public override void publish(LogRecord lr)
		{
			// After Dispose the stream is null, so later records are dropped without an error.
			if(lr==null || _formatter==null || _outputStream==null)
			{
				return;
			}
			try
			{
				string s=_formatter.format(lr);
				ibex4.utils.helpers.ByteHelper.write(_outputStream,s);
				ibex4.utils.helpers.ByteHelper.write(_outputStream,CR);
				if(_flushEveryRecord)
				{
					_outputStream.Flush();
				}
			}
			catch(Exception e)
			{
				throw new IbexException(e);
			}
		}


		public override void close()
		{
			Dispose();
		}

		public override void Dispose()
		{
			// Setting the stream to null makes a second Dispose skip the flush and close.
			if(_outputStream!=null)
			{
				try
				{
					_outputStream.Flush();
					_outputStream.Close();
					_outputStream=null;
				}
				catch(Exception e)
				{
					throw new IbexException(e);
				}
			}
			GC.SuppressFinalize(this);
			base.Dispose();
		}
	}
}
