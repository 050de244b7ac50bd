namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-top-color
    /// </summary>
    class BorderTopColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-top-color";
        }
        
        override public short getId()
        {
            return 44;
        }
        
        override public string getName()
        {
            return BorderTopColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderTopColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
