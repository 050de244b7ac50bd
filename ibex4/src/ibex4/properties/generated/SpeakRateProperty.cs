/*
 * Describes the string property "speak-rate", id 22, whose initial value is "medium"; the instance
 * name comes from the static getPropertyName, so both lookups agree.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for speak-rate
    /// </summary>
    class SpeakRateProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "speak-rate";
        }
        
        override public short getId()
        {
            return 22;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Duplicates the getDefault literal rather than calling it, so the two stay equal only
            // if they are edited together.
            this.setSpecified(rc, "medium");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "medium";
        }
        
        override public string getName()
        {
            return SpeakRateProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SpeakRateProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
