/*
 * IbexException that keeps a table name for callers to read back and passes no message to the
 * base.
 */
using System;

namespace ibex4.exceptions
{
	[Serializable()]
	class NoSuchTableException : IbexException
	{
		private string _tableName;
		public NoSuchTableException(string tname) : base()
		{
			_tableName = tname;
		}
		public string getTableName()
		{
			return _tableName;
		}
	}
}
