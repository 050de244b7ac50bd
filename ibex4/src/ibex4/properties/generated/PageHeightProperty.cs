/*
 * Defines the page-height property on the HandCodedPageHeightProperty base and forwards the
 * rendering context to it. It reports its name and the fixed id 185. Its initialise step sets the
 * specified value to auto, the same string that the static getDefault hands out.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for page-height
    /// </summary>
    class PageHeightProperty : ibex4.properties.bases.HandCodedPageHeightProperty
    {
        public static string getPropertyName() 
        {
            return "page-height";
        }
        
        override public short getId()
        {
            return 185;
        }
        
        /// <summary>
        /// The auto literal here must match getDefault, or a freshly initialised property and the
        /// reported default would differ.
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
            return PageHeightProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PageHeightProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
