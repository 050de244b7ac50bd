/*
 * Describes border-right-width as a BorderWidthLengthConditionalProperty, adding only its name,
 * fixed id and "medium" starting value to that base class.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-right-width
    /// </summary>
    class BorderRightWidthProperty : ibex4.properties.compound.BorderWidthLengthConditionalProperty
    {
        public static string getPropertyName() 
        {
            return "border-right-width";
        }
        
        /// <summary>
        /// Returns the constant 55 for every instance.
        /// </summary>
        override public short getId()
        {
            return 55;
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
            return BorderRightWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderRightWidthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
