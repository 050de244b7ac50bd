/*
 * Flags telling StringProperty to read an attribute through the parent chain or only from the node
 * itself.
 */
namespace ibex4.svg.properties
{
    abstract internal class Inheritance
    {
        public static bool INHERITED = true;
        public static bool NON_INHERITED = false;
    }
}
