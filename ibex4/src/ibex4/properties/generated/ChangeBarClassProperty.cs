/*
 * Declares change-bar-class as a StringProperty with id 315. Unlike its neighbours, it has no
 * default text: getDefault returns null and initialise passes null.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-class
    /// </summary>
    class ChangeBarClassProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "change-bar-class";
        }
        
        override public short getId()
        {
            return 315;
        }
        
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, null);
        }
        
        /// <summary>
        /// Returns null, so callers that use this default must handle the null case instead of
        /// expecting a string.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return null;
        }
        
        override public string getName()
        {
            return ChangeBarClassProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarClassProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
