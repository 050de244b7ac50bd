namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-before-color
    /// </summary>
    class BorderBeforeColorProperty : ibex4.properties.bases.ColorInherit
    {
        public static string getPropertyName() 
        {
            return "border-before-color";
        }
        
        override public short getId()
        {
            return 32;
        }
        
        override public string getName()
        {
            return BorderBeforeColorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderBeforeColorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
