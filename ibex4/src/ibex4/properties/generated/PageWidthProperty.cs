/*
 * Defines the page-width property on the HandCodedPageWidthProperty base and hands it the
 * rendering context. It reports its name and the fixed id 187, and its initialise step sets the
 * specified value to auto, matching the static getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for page-width
    /// </summary>
    class PageWidthProperty : ibex4.properties.bases.HandCodedPageWidthProperty
    {
        public static string getPropertyName() 
        {
            return "page-width";
        }
        
        override public short getId()
        {
            return 187;
        }
        
        /// <summary>
        /// Shares the auto literal with getDefault, so editing only one would make the seeded value
        /// and the default disagree.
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
            return PageWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PageWidthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
