namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-after-color
    /// </summary>
    class BorderAfterColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-after-color";
        }
        
        override public short getId()
        {
            return 35;
        }
        
        override public string getName()
        {
            return BorderAfterColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderAfterColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
