/*
 * Defines the retrieve-boundary property as a StringProperty. It reports its name and the fixed id
 * 165. Its initialise step stores page-sequence as the specified value, and the static getDefault
 * returns the same text for callers that have no instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for retrieve-boundary
    /// </summary>
    class RetrieveBoundaryProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "retrieve-boundary";
        }
        
        override public short getId()
        {
            return 165;
        }
        
        /// <summary>
        /// Keep this page-sequence literal identical to getDefault, or the seeded value and the
        /// reported default would differ.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "page-sequence");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "page-sequence";
        }
        
        override public string getName()
        {
            return RetrieveBoundaryProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RetrieveBoundaryProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
