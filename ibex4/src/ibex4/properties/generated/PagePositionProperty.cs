/*
 * Defines the page-position property as a StringProperty. It reports its name and the fixed id
 * 186. Its initialise step stores any as the specified value, and the static getDefault returns
 * that same text so it can be read without an instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for page-position
    /// </summary>
    class PagePositionProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "page-position";
        }
        
        override public short getId()
        {
            return 186;
        }
        
        /// <summary>
        /// Keep this any literal in step with getDefault, because the seeded value and the
        /// advertised default are expected to agree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "any");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "any";
        }
        
        override public string getName()
        {
            return PagePositionProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PagePositionProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
