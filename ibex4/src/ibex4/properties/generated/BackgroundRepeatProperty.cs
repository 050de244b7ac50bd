/*
 * Describes the background-repeat property as a string-valued property that hands its name,
 * numeric id and "repeat" starting value to the StringProperty base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-repeat
    /// </summary>
    class BackgroundRepeatProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "background-repeat";
        }
        
        /// <summary>
        /// Every instance returns the same fixed id, 29.
        /// </summary>
        override public short getId()
        {
            return 29;
        }
        
        /// <summary>
        /// Sets the value to "repeat" through the base setter, so it matches what getDefault
        /// returns.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "repeat");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "repeat";
        }
        
        /// <summary>
        /// Reuses the static name so that code holding an instance and code holding only the type
        /// get the same string.
        /// </summary>
        override public string getName()
        {
            return BackgroundRepeatProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundRepeatProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
