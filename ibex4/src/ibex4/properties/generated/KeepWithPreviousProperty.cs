/*
 * Defines keep-with-previous on KeepInherit, giving its name, a fixed id, and a starting value of
 * "auto" that equals its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for keep-with-previous
    /// </summary>
    class KeepWithPreviousProperty : ibex4.properties.compound.KeepInherit
    {
        public static string getPropertyName() 
        {
            return "keep-with-previous";
        }
        
        override public short getId()
        {
            return 135;
        }
        
        /// <summary>
        /// Passes "auto" to setSpecified. getDefault returns the same text, so a change to one must
        /// be copied to the other.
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
        /// Uses getPropertyName so the name is stored once.
        /// </summary>
        override public string getName()
        {
            return KeepWithPreviousProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public KeepWithPreviousProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
