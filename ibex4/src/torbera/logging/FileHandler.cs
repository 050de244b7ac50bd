/*
 * A log handler that appends formatted records to a file. Each record is formatted, written,
 * followed by Handler.CR and then flushed, unless the two-argument constructor has turned flushing
 * off. Dispose, close and the finalizer all release the same stream.
 */
using System;
using System.IO;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.destinations.pdf;

namespace torbera.logging
{
	/// <summary>
	/// Summary description for FileLogHandler.
	/// </summary>
	public class FileHandler : Handler, IDisposable
	{

		private void openFile( string fileName )
		{
			try
			{
				// Appends through a 1024-byte buffer; any failure to open the file surfaces as
				// TORBERAException.
				_outputStream =
					new BufferedStream( new FileStream (
						fileName,
						FileMode.Append,
						FileAccess.Write), 
						1024);
			}
			catch( System.Exception ioe )
			{
				throw new TORBERAException( ioe );
			}

		}
		
		public FileHandler (string fileName )
		{
			openFile(fileName);
		}
	
		public FileHandler (string fileName, bool flushEveryRecord )
		{
			openFile(fileName);
			_flushEveryRecord = flushEveryRecord;
		}

		private Formatter _formatter = new LoggingTextFormatter();
		private BufferedStream _outputStream;
		private bool _flushEveryRecord = true;
				
		public override void publish( LogRecord lr ) 
		{
			// After Dispose the stream is null, so later records are dropped silently.
			if( lr == null || _formatter == null || _outputStream == null )
				return;
			try
			{
				String s = _formatter.format(lr);
				ByteHelper.write( _outputStream, s );
				ByteHelper.write( _outputStream, Handler.CR );
				if( _flushEveryRecord )
					_outputStream.Flush();

			}
			catch( Exception e )
			{
				throw new TORBERAException( e );
			}
		}

		public override void close()
		{
			Dispose();
		}
		
		~FileHandler()
		{
			// Errors during finalization are swallowed.
			try
			{
				Dispose();
			}
			catch( Exception )
			{
			}
		}
		
		public override void Dispose()
		{
			if( _outputStream != null )
			{
				try
				{
					_outputStream.Flush();
					_outputStream.Close();
					// Clearing the field makes a second Dispose skip the flush and close, for
					// example in the finalizer after close.
					_outputStream = null;
				}
				catch( Exception e )
				{
					throw new TORBERAException( e );
				}
			}
			System.GC.SuppressFinalize(this);
			base.Dispose();
		}
	}
}
