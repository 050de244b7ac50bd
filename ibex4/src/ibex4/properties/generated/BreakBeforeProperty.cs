/*
 * The break-before attribute, shaped like break-after but with the id 132, is a string property
 * that starts as "auto".
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for break-before
    /// </summary>
    class BreakBeforeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "break-before";
        }
        
        override public short getId()
        {
            return 132;
        }
        
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "auto");
        }
        
        /// <summary>
        /// Static, so the default can be read without an instance; the context argument is unused
        /// here, and the literal matches the one initialise sets.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        override public string getName()
        {
            return BreakBeforeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BreakBeforeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
