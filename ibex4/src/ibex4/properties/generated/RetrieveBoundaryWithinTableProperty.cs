/*
 * Defines the retrieve-boundary-within-table property as a StringProperty. It reports its name and
 * the fixed id 167, and its initialise step stores table as the specified value, matching what the
 * static getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for retrieve-boundary-within-table
    /// </summary>
    class RetrieveBoundaryWithinTableProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "retrieve-boundary-within-table";
        }
        
        override public short getId()
        {
            return 167;
        }
        
        /// <summary>
        /// The table literal is repeated in getDefault, and both must be edited together to stay
        /// consistent.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "table");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "table";
        }
        
        override public string getName()
        {
            return RetrieveBoundaryWithinTableProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RetrieveBoundaryWithinTableProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
