/*
 * Defines ibex:overprint-mode with id 310 on the IntegerInherit base. Its default is the string
 * "false", passed both by initialise and by the static getDefault, even though the base class name
 * suggests integers.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:overprint-mode
    /// </summary>
    class Ibex_overprintModeProperty : IntegerInherit
    {
        public static string getPropertyName() 
        {
            return "ibex:overprint-mode";
        }
        
        override public short getId()
        {
            return 310;
        }
        
        /// <summary>
        /// Hands the text "false" to setSpecified; getDefault returns that same string.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "false");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "false";
        }
        
        /// <summary>
        /// The name includes the "ibex:" prefix.
        /// </summary>
        override public string getName()
        {
            return Ibex_overprintModeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_overprintModeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
