/*
 * Declares an internal subclass of GenericList that adds no members.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
namespace ibex4.destinations.pdf
{
    internal class ListOfWritables : GenericList
    {
    }
}
