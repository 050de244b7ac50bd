namespace ibex4.utils
{
    ///<summary>
    ///control codes used by ibex that aren't constant across platforms
    ///
    ///  1.1
    ///</summary>
    internal class ControlCodes
    {
        public static readonly char TAB = '\t';

        public static readonly char LINEFEED = '\n';

        public static readonly char CARRIAGE_RETURN = '\r';

        public static readonly char SPACE = ' ';

        public static readonly char UNICODE_LINE_BREAK = '\u2028';

    }
}
