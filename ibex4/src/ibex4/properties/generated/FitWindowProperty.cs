/*
 * Declares fit-window as a StringProperty with id 327 and a default of "false". The static members
 * answer name and default queries; the overrides answer for each instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for fit-window
    /// </summary>
    class FitWindowProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "fit-window";
        }
        
        override public short getId()
        {
            return 327;
        }
        
        /// <summary>
        /// Sets the same "false" text that getDefault returns; change the two together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "false");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "false";
        }
        
        override public string getName()
        {
            return FitWindowProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FitWindowProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
