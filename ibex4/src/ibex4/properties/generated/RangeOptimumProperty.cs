/*
 * Defines range-optimum as a LengthPercentageAutoInherit with id 290, the companion of
 * range-maximum. It defaults to "0pt", and its constructor passes only the rendering context to
 * the base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for range-optimum
    /// </summary>
    class RangeOptimumProperty : LengthPercentageAutoInherit
    {
        public static string getPropertyName() 
        {
            return "range-optimum";
        }
        
        override public short getId()
        {
            return 290;
        }
        
        /// <summary>
        /// Sets "0pt", which must match the value getDefault returns.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        override public string getName()
        {
            return RangeOptimumProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RangeOptimumProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
