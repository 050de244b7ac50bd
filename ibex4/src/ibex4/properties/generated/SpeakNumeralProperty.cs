/*
 * Describes the string property "speak-numeral", id 20, whose value starts as "continuous"; the
 * static members give its name and default without an instance, while the overrides serve an
 * instance tied to a rendering context.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for speak-numeral
    /// </summary>
    class SpeakNumeralProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "speak-numeral";
        }
        
        override public short getId()
        {
            return 20;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Uses the same literal that getDefault returns, but neither calls the other, so a new
            // default needs both edited.
            this.setSpecified(rc, "continuous");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "continuous";
        }
        
        override public string getName()
        {
            return SpeakNumeralProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SpeakNumeralProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
