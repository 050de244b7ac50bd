/*
 * Declares ibex-warning-on-overflow as a StringProperty with id 293. Its default is the text
 * "false", which is given by initialise and by the static getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex-warning-on-overflow
    /// </summary>
    class IbexWarningOnOverflowProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "ibex-warning-on-overflow";
        }
        
        override public short getId()
        {
            return 293;
        }
        
        /// <summary>
        /// Sets the string "false", not a boolean; any reader of the value has to interpret that
        /// text.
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
        /// Delegates to getPropertyName so the name comes from one literal.
        /// </summary>
        override public string getName()
        {
            return IbexWarningOnOverflowProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public IbexWarningOnOverflowProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
