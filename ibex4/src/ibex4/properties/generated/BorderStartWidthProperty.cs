/*
 * Describes border-start-width as a BorderWidthLengthConditionalProperty, adding only its name,
 * fixed id and "medium" starting value to that base class.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-start-width
    /// </summary>
    class BorderStartWidthProperty : ibex4.properties.compound.BorderWidthLengthConditionalProperty
    {
        public static string getPropertyName() 
        {
            return "border-start-width";
        }
        
        /// <summary>
        /// Returns the constant 40 for every instance.
        /// </summary>
        override public short getId()
        {
            return 40;
        }
        
        /// <summary>
        /// Stores "medium" through the base setter; getDefault returns the same keyword, so editing
        /// only one makes the starting and default values disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "medium");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "medium";
        }
        
        /// <summary>
        /// Delegates to the static name, so both lookup paths give one string.
        /// </summary>
        override public string getName()
        {
            return BorderStartWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderStartWidthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
