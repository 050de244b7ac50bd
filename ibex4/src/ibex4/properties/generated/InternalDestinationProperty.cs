/*
 * Defines internal-destination as a StringProperty, with its name, a fixed id, and a starting
 * value identical to the one getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for internal-destination
    /// </summary>
    class InternalDestinationProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "internal-destination";
        }
        
        override public short getId()
        {
            return 154;
        }
        
        /// <summary>
        /// Seeds the value through setSpecified using the same literal as getDefault. Editing one
        /// without the other would make them disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "";
        }
        
        /// <summary>
        /// Delegates to the static name so both accessors match.
        /// </summary>
        override public string getName()
        {
            return InternalDestinationProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public InternalDestinationProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
