/*
 * Describes background-color on the ColorTransparentInherit base, starting from "transparent" when
 * initialised and reporting the same default from getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-color
    /// </summary>
    class BackgroundColorProperty : ibex4.properties.bases.ColorTransparentInherit
    {
        public static string getPropertyName() 
        {
            return "background-color";
        }
        
        /// <summary>
        /// Fixed id, the same for every instance.
        /// </summary>
        override public short getId()
        {
            return 27;
        }
        
        /// <summary>
        /// The keyword "transparent" goes to setSpecified of the ColorTransparentInherit base,
        /// which handles the value from there.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "transparent");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "transparent";
        }
        
        /// <summary>
        /// The name comes from the static getPropertyName.
        /// </summary>
        override public string getName()
        {
            return BackgroundColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
