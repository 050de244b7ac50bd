/*
 * Declares marginalia-destination-area as a StringProperty with id 335 and a default of "start".
 * The static members give the name and default without an instance, and the overrides give them
 * per instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for marginalia-destination-area
    /// </summary>
    class MarginaliaDestinationAreaProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "marginalia-destination-area";
        }
        
        override public short getId()
        {
            return 335;
        }
        
        /// <summary>
        /// Passes the same "start" text as getDefault; editing one without the other splits the
        /// default.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "start");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "start";
        }
        
        override public string getName()
        {
            return MarginaliaDestinationAreaProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MarginaliaDestinationAreaProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
