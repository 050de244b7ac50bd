/*
 * Defines ibex:overprint-stroking with id 308 directly on Property, paired with the nonstroking
 * class. It defaults to the string "false".
 */
namespace ibex4.properties.generated
{
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:overprint-stroking
    /// </summary>
    class Ibex_overprintStrokingProperty : Property
    {
        public static string getPropertyName() 
        {
            return "ibex:overprint-stroking";
        }
        
        override public short getId()
        {
            return 308;
        }
        
        /// <summary>
        /// Passes the same "false" as getDefault, so edit both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "false");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "false";
        }
        
        /// <summary>
        /// Reports the static name with its "ibex:" prefix.
        /// </summary>
        override public string getName()
        {
            return Ibex_overprintStrokingProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_overprintStrokingProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
