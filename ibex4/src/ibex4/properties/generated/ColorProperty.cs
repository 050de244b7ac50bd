namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for color
    /// </summary>
    class ColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "color";
        }
        
        override public short getId()
        {
            return 125;
        }
        
        override public string getName()
        {
            return ColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
