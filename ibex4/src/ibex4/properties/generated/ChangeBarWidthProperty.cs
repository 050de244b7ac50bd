/*
 * Defines change-bar-width with id 320 on BorderWidthLengthConditionalProperty, a class from the
 * compound namespace. Its default is the keyword "medium" rather than a number with a unit, and it
 * is returned as a plain string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties.compound;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-width
    /// </summary>
    class ChangeBarWidthProperty : ibex4.properties.compound.BorderWidthLengthConditionalProperty
    {
        public static string getPropertyName() 
        {
            return "change-bar-width";
        }
        
        override public short getId()
        {
            return 320;
        }
        
        /// <summary>
        /// Sets "medium", a keyword rather than a measured length; getDefault returns the same
        /// word.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "medium");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "medium";
        }
        
        override public string getName()
        {
            return ChangeBarWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarWidthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
