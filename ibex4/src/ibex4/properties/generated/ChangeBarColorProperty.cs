/*
 * Defines change-bar-color as a ColorTransparentInherit with id 316. Its default is the
 * TRANSPARENT constant, which is read from the ColorInherit class rather than from a literal. The
 * static getDefault and the initialise override both use that one constant.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for change-bar-color
    /// </summary>
    class ChangeBarColorProperty : ibex4.properties.bases.ColorTransparentInherit
    {
        public static string getPropertyName() 
        {
            return "change-bar-color";
        }
        
        override public short getId()
        {
            return 316;
        }
        
        /// <summary>
        /// Refers to ColorInherit.TRANSPARENT instead of repeating a literal, so its value follows
        /// wherever that constant is defined.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, ibex4.properties.bases.ColorInherit.TRANSPARENT);
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return ibex4.properties.bases.ColorInherit.TRANSPARENT;
        }
        
        override public string getName()
        {
            return ChangeBarColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ChangeBarColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
