/*
 * Defines padding-after on LengthPercentageConditionalProperty, supplying its name, a fixed id,
 * and a "0pt" starting value equal to its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for padding-after
    /// </summary>
    class PaddingAfterProperty : ibex4.properties.compound.LengthPercentageConditionalProperty
    {
        public static string getPropertyName() 
        {
            return "padding-after";
        }
        
        override public short getId()
        {
            return 57;
        }
        
        /// <summary>
        /// Passes the length to setSpecified as the text "0pt", unit included. getDefault returns
        /// the same string, so change both together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        /// <summary>
        /// Delegates to getPropertyName so the name lives in one place.
        /// </summary>
        override public string getName()
        {
            return PaddingAfterProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PaddingAfterProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
