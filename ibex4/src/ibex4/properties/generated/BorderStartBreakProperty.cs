/*
 * Defines the border-start-break property as a StringProperty with id 339 and a default of "auto".
 * Static members answer name and default queries without an instance. The overrides give the same
 * values per instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-start-break
    /// </summary>
    class BorderStartBreakProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "border-start-break";
        }
        
        override public short getId()
        {
            return 339;
        }
        
        /// <summary>
        /// Sets the same "auto" that getDefault returns; editing one without the other splits the
        /// default.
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
            return BorderStartBreakProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderStartBreakProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
