/*
 * Declares hide-toolbar as a StringProperty with id 324. Its default, the text "false", is
 * supplied both by initialise and by the static getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for hide-toolbar
    /// </summary>
    class HideToolbarProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "hide-toolbar";
        }
        
        override public short getId()
        {
            return 324;
        }
        
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "false");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "false";
        }
        
        /// <summary>
        /// Returns the static name, so the instance and the static lookup both report
        /// "hide-toolbar".
        /// </summary>
        override public string getName()
        {
            return HideToolbarProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public HideToolbarProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
