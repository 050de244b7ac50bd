namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for color-profile-name
    /// </summary>
    class ColorProfileNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "color-profile-name";
        }
        
        override public short getId()
        {
            return 126;
        }
        
        override public string getName()
        {
            return ColorProfileNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ColorProfileNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
