/*
 * Font-selection-strategy is a string property with id 65 that starts at "auto".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for font-selection-strategy
    /// </summary>
    class FontSelectionStrategyProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "font-selection-strategy";
        }
        
        override public short getId()
        {
            return 65;
        }
        
        /// <summary>
        /// Repeats the literal "auto" instead of calling getDefault as font-family does, so both
        /// literals must be edited together.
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
        /// Returns getPropertyName's "font-selection-strategy", keeping one source for the name.
        /// </summary>
        override public string getName()
        {
            return FontSelectionStrategyProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FontSelectionStrategyProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
