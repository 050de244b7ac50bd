/*
 * Exception for an attempt to reach a sub-property on a type that is not compound; its message is
 * built on demand and names that type.
 */
using System;
using System.Text;

namespace ibex4.exceptions
{
    [Serializable]
    public class BadPropertyAccessException : IbexException
    {
        private Type _calledOn;
        public BadPropertyAccessException(Type calledOn) : base("") 
        {
            _calledOn = calledOn;
        }

        public override string Message
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("attempted to access sub-property of non-compound type ");
                // A null type still gives the fixed sentence, just with no quoted name.
                if (_calledOn != null)
                {
                    sb.Append("\"").Append(_calledOn.Name).Append("\"");
                }
                return sb.ToString();
            }
        }
    }
}
