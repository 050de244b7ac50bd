/*
 * Describes border-left-style as a ValidatingBorderStyleProperty, adding only its name, fixed id
 * and "none" starting value to what that base class provides.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-left-style
    /// </summary>
    class BorderLeftStyleProperty : ibex4.properties.bases.ValidatingBorderStyleProperty
    {
        public static string getPropertyName() 
        {
            return "border-left-style";
        }
        
        /// <summary>
        /// Returns the constant 51 for every instance.
        /// </summary>
        override public short getId()
        {
            return 51;
        }
        
        /// <summary>
        /// Stores "none" through the base setter, the same literal getDefault returns, so the two
        /// must be changed together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        /// <summary>
        /// Delegates to the static name, so both lookup paths give one string.
        /// </summary>
        override public string getName()
        {
            return BorderLeftStyleProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderLeftStyleProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
