/*
 * Describes the string property "speak-header", id 19, whose value starts as "once"; the static
 * members answer name and default queries without an instance, and the overrides answer them for
 * an instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for speak-header
    /// </summary>
    class SpeakHeaderProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "speak-header";
        }
        
        override public short getId()
        {
            return 19;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Repeats the literal from getDefault rather than calling it, so the two must be
            // changed together.
            this.setSpecified(rc, "once");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "once";
        }
        
        override public string getName()
        {
            return SpeakHeaderProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SpeakHeaderProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
