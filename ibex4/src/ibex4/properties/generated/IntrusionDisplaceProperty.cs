/*
 * Defines intrusion-displace as a StringProperty, providing its name, a fixed id, and an "auto"
 * starting value equal to its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for intrusion-displace
    /// </summary>
    class IntrusionDisplaceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "intrusion-displace";
        }
        
        /// <summary>
        /// Returns a constant id that differs from the ids of the other property classes in this
        /// set.
        /// </summary>
        override public short getId()
        {
            return 130;
        }
        
        /// <summary>
        /// Sets "auto" through setSpecified, matching getDefault.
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
        /// Shares getPropertyName's string so the name is defined once.
        /// </summary>
        override public string getName()
        {
            return IntrusionDisplaceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public IntrusionDisplaceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
