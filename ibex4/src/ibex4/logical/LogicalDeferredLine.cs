/*
 * Pairs an FOLine with a generated name, "DL" followed by a static counter in hexadecimal. The
 * counter starts at 100, so the first name is DL64 and the next is DL65, and it is shared by all
 * instances.
 */
namespace ibex4.logical {
    using System;
    using System.Text;
    
    using ibex4.formattingobjects;
    
    internal class LogicalDeferredLine {
        private static long _nameKey = 100;
        private string _name;
        private FOLine _line;
        public LogicalDeferredLine(FOLine line) {
            this._line = line;
            this._name = new StringBuilder().Append("DL").Append(Convert.ToString(LogicalDeferredLine._nameKey++, 16)).ToString();
        }
        public string getName() {
            return this._name;
        }
        public FOLine getLine() {
            return _line;
        }
    }
}
