/*
 * Defines the page-number-treatment property as a plain StringProperty. It reports its name and
 * the fixed id 227, and its initialise step stores no-link as the specified value, the same text
 * that the static getDefault returns without needing an instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for page-number-treatment
    /// </summary>
    class PageNumberTreatmentProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "page-number-treatment";
        }
        
        override public short getId()
        {
            return 227;
        }
        
        /// <summary>
        /// Seeds the value through setSpecified with the literal also used by getDefault, and both
        /// must be edited together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "no-link");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "no-link";
        }
        
        override public string getName()
        {
            return PageNumberTreatmentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PageNumberTreatmentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
