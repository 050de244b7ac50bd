namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-end-precedence
    /// </summary>
    class BorderEndPrecedenceProperty : ibex4.properties.bases.PrecedenceBaseProperty
    {
        public static string getPropertyName() 
        {
            return "border-end-precedence";
        }
        
        override public short getId()
        {
            return 193;
        }
        
        override public string getName()
        {
            return BorderEndPrecedenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderEndPrecedenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
