/*
 * Defines change-bar-style with id 319 on ValidatingBorderStyleProperty, so the base class
 * receives its values. The default is "none", supplied both by initialise and by the static
 * getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-style
    /// </summary>
    class ChangeBarStyleProperty : ibex4.properties.bases.ValidatingBorderStyleProperty
    {
        public static string getPropertyName() 
        {
            return "change-bar-style";
        }
        
        override public short getId()
        {
            return 319;
        }
        
        /// <summary>
        /// Hands "none" to setSpecified, which takes the rendering context as its first argument.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return ChangeBarStyleProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarStyleProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
