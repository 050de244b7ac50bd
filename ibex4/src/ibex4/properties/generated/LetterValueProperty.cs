/*
 * Defines letter-value as a StringProperty, with its name, a fixed id, and an "auto" starting
 * value that matches its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for letter-value
    /// </summary>
    class LetterValueProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "letter-value";
        }
        
        override public short getId()
        {
            return 171;
        }
        
        /// <summary>
        /// Starts the value at "auto" through setSpecified. getDefault returns the same text, so
        /// edit both whenever either changes.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        /// <summary>
        /// Delegates to getPropertyName so the name lives in one place.
        /// </summary>
        override public string getName()
        {
            return LetterValueProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public LetterValueProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
