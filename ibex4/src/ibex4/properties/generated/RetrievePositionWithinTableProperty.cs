/*
 * Defines the retrieve-position-within-table property as a StringProperty. It reports its name and
 * the fixed id 166. Its initialise step stores first-starting as the specified value, matching the
 * static getDefault for callers that have no instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for retrieve-position-within-table
    /// </summary>
    class RetrievePositionWithinTableProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "retrieve-position-within-table";
        }
        
        override public short getId()
        {
            return 166;
        }
        
        /// <summary>
        /// Keep first-starting here in step with getDefault, so the seeded value and the reported
        /// default agree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "first-starting");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "first-starting";
        }
        
        override public string getName()
        {
            return RetrievePositionWithinTableProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RetrievePositionWithinTableProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
