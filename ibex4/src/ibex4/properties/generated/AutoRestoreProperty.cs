/*
 * Describes auto-restore as a BoolProperty with a fixed id and a default of "true", which
 * initialise hands to setSpecified as text.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for auto-restore
    /// </summary>
    class AutoRestoreProperty : ibex4.properties.bases.BoolProperty
    {
        public static string getPropertyName() 
        {
            return "auto-restore";
        }
        
        override public short getId()
        {
            return 149;
        }
        
        /// <summary>
        /// The default travels as the string "true" through setSpecified; getDefault below returns
        /// the same text and must be changed with it.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "true");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "true";
        }
        
        /// <summary>
        /// Returns the same string as the static getPropertyName.
        /// </summary>
        override public string getName()
        {
            return AutoRestoreProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public AutoRestoreProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
