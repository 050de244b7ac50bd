/*
 * The severity of a CSS parse problem: Warning or Error.
 */
namespace ibex4.svg.css
{
    public enum ParseExceptionType { Warning, Error }
}
