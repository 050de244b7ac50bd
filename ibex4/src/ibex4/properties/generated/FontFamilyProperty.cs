/*
 * Font-family is a string property with id 64 whose default is not a literal but is read from the
 * rendering context's settings, so it can differ per context.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for font-family
    /// </summary>
    class FontFamilyProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "font-family";
        }
        
        override public short getId()
        {
            return 64;
        }
        
        /// <summary>
        /// Calls getDefault instead of repeating a value, so the initial value always comes from
        /// rc.Settings.DefaultFontFamily at call time.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, getDefault(rc));
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return rc.Settings.DefaultFontFamily;
        }
        
        override public string getName()
        {
            return FontFamilyProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FontFamilyProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
