using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
using Attributes = ibex4.properties.Attributes;
using Constants = ibex4.properties.Constants;
namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Adds nothing to GenericList and behaves exactly as one.
    /// </summary>
    internal class ListOfWritables : GenericList
    {
    }
}
