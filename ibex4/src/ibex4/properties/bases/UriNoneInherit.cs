using ibex4.properties;
using ibex4.constants;
using ibex4.renderer;

//
//The code doesn't actually test to see if this a valid URI or not.
//
namespace ibex4.properties.bases
{
    /// <summary>
    /// Holds a URI value as a string; whether it is a valid URI is not checked.
    /// </summary>
    internal abstract class UriNoneInherit : StringProperty
    {
        public UriNoneInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.uri;
        }
    }
}
