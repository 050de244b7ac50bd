namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-right-color
    /// </summary>
    class BorderRightColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-right-color";
        }
        
        override public short getId()
        {
            return 53;
        }
        
        override public string getName()
        {
            return BorderRightColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderRightColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
