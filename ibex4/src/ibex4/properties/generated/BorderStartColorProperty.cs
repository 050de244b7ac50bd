namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-start-color
    /// </summary>
    class BorderStartColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-start-color";
        }
        
        override public short getId()
        {
            return 38;
        }
        
        override public string getName()
        {
            return BorderStartColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderStartColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
