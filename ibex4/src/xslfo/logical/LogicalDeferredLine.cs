/*
 * Wraps an FOLine with a name made of "DL" plus the hexadecimal value of a static counter starting
 * at 100. The first instance is "DL64" and the next is "DL65".
 */
namespace xslfo.logical {
using xslfo.formattingobjects;
using System;
        internal class LogicalDeferredLine
{
    public LogicalDeferredLine(FOLine line)
    {
        this._line = line;
        _name = new System.Text.StringBuilder().Append("DL").Append(Convert.ToString(_nameKey++, 16)).ToString();
    }

    public string getName()
    {
        return _name;
    }

    public FOLine getLine()
    {
        return _line;
    }

    private string _name;
    private FOLine _line;

    private static long _nameKey = 100;
}
}
