using System;
using System.IO;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// A swap file for lines held back until the end of the document: they are written to a named
	/// temporary file, which is then closed and read back from its start in the same order.
	/// </summary>
	internal class CachingStream : Stream
	{
		private string _fileName;
		private FileStream _output;
		private FileStream _input;

		public void OpenForWritingAndAssignName(string fileName)
		{
			_fileName = fileName;
			_output = new FileStream(fileName, FileMode.Create, FileAccess.Write);
		}

		public void CloseOutputStream()
		{
			if (_output != null)
			{
				_output.Close();
				_output = null;
			}
		}

		public void OpenInputStream()
		{
			_input = new FileStream(_fileName, FileMode.Open, FileAccess.Read);
		}

		public void CloseAllStreams()
		{
			CloseOutputStream();
			if (_input != null)
			{
				_input.Close();
				_input = null;
			}
		}

		public override bool CanRead
		{
			get { return _input != null; }
		}

		public override bool CanWrite
		{
			get { return _output != null; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _input.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_output.Write(buffer, offset, count);
		}

		public override void Flush()
		{
			if (_output != null)
			{
				_output.Flush();
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
