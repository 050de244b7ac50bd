namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-left-color
    /// </summary>
    class BorderLeftColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-left-color";
        }
        
        override public short getId()
        {
            return 50;
        }
        
        override public string getName()
        {
            return BorderLeftColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderLeftColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
