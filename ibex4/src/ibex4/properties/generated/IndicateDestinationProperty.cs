/*
 * Defines indicate-destination as a BoolProperty, with its name, a fixed id, and a starting value
 * that matches its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for indicate-destination
    /// </summary>
    class IndicateDestinationProperty : ibex4.properties.bases.BoolProperty
    {
        public static string getPropertyName() 
        {
            return "indicate-destination";
        }
        
        override public short getId()
        {
            return 155;
        }
        
        /// <summary>
        /// Passes the value as the text "false", not as a bool, through setSpecified. getDefault
        /// mirrors it, so both literals must change together.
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
        /// Returns the static name so both lookup routes agree.
        /// </summary>
        override public string getName()
        {
            return IndicateDestinationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public IndicateDestinationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
