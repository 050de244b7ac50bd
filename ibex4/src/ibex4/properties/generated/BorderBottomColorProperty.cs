namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-bottom-color
    /// </summary>
    class BorderBottomColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-bottom-color";
        }
        
        override public short getId()
        {
            return 47;
        }
        
        override public string getName()
        {
            return BorderBottomColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderBottomColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
