/*
 * Defines ibex:overprint-nonstroking with id 309 directly on the Property base class rather than
 * on a typed base. Its default is the string "false".
 */
namespace ibex4.properties.generated
{
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:overprint-nonstroking
    /// </summary>
    class Ibex_overprintNonstrokingProperty : Property
    {
        public static string getPropertyName() 
        {
            return "ibex:overprint-nonstroking";
        }
        
        override public short getId()
        {
            return 309;
        }
        
        /// <summary>
        /// Sets "false" through the base setSpecified; keep it equal to the value returned by
        /// getDefault.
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
        /// Returns the static name, "ibex:" prefix included.
        /// </summary>
        override public string getName()
        {
            return Ibex_overprintNonstrokingProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_overprintNonstrokingProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
