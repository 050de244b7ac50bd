namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-end-color
    /// </summary>
    class BorderEndColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-end-color";
        }
        
        override public short getId()
        {
            return 41;
        }
        
        override public string getName()
        {
            return BorderEndColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderEndColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
