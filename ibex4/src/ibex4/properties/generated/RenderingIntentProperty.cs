/*
 * Defines the rendering-intent property as a StringProperty. It reports its name and the fixed id
 * 127, and its initialise step stores auto as the specified value, the same text that the static
 * getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for rendering-intent
    /// </summary>
    class RenderingIntentProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "rendering-intent";
        }
        
        override public short getId()
        {
            return 127;
        }
        
        /// <summary>
        /// Shares the auto literal with getDefault, so a change to one needs the same change to the
        /// other.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        override public string getName()
        {
            return RenderingIntentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RenderingIntentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
