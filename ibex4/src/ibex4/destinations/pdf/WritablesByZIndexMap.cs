/*
 * Declares an internal subclass of IbexSortedList that adds no members.
 */
using System;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
namespace ibex4.destinations.pdf
{
    internal class WritablesByZIndexMap : IbexSortedList
    {
    }
}
