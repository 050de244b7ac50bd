using ibex4.constants;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    /// <summary>
    /// Registers the size shorthand by name through UnimplementedShortHandProperty.
    /// </summary>
    class SizeProperty : UnimplementedShortHandProperty
    {
        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }
        
        /// <summary>
        /// Get our canonical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.SIZE;
        }
    }
}
