/*
 * Exception that carries the name of a table; the base exception is constructed without a message.
 */
using System;

namespace torbera.exceptions {
    [Serializable]
	internal class NoSuchTableException : Exception {
        private String _tableName;

        public NoSuchTableException(String tname) : base() {
            _tableName = tname;
        }

        public String getTableName() {
            return _tableName;
        }
    }
}
