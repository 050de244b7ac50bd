/*
 * Models the break-after attribute as a string property that starts as "auto" and reports a fixed
 * name and the id 131.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for break-after
    /// </summary>
    class BreakAfterProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "break-after";
        }
        
        override public short getId()
        {
            return 131;
        }
        
        /// <summary>
        /// Passes the same literal that getDefault returns, so both must change together or an
        /// initialised property would disagree with the reported default.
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
        /// The instance name comes from the static getPropertyName, so both lookups share one
        /// string.
        /// </summary>
        override public string getName()
        {
            return BreakAfterProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BreakAfterProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
