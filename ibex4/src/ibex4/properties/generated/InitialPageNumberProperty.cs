/*
 * Defines initial-page-number as a StringProperty, giving its name, a fixed id, and an "auto"
 * starting value that equals its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for initial-page-number
    /// </summary>
    class InitialPageNumberProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "initial-page-number";
        }
        
        override public short getId()
        {
            return 179;
        }
        
        /// <summary>
        /// Starts the property at "auto" through setSpecified, the same text getDefault returns, so
        /// keep the two in step.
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
        /// Reuses getPropertyName so the name string exists in one place only.
        /// </summary>
        override public string getName()
        {
            return InitialPageNumberProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public InitialPageNumberProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
