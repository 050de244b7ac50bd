/*
 * Describes border-collapse as a string-valued property, supplying its name, fixed id and
 * "collapse" starting value to the StringProperty base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-collapse
    /// </summary>
    class BorderCollapseProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "border-collapse";
        }
        
        /// <summary>
        /// Returns the constant 192 for every instance.
        /// </summary>
        override public short getId()
        {
            return 192;
        }
        
        /// <summary>
        /// Stores "collapse" through the base setter, matching getDefault; the literal is written
        /// twice and both copies must change together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "collapse");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "collapse";
        }
        
        /// <summary>
        /// Delegates to the static name, so both lookup paths give one string.
        /// </summary>
        override public string getName()
        {
            return BorderCollapseProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderCollapseProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
