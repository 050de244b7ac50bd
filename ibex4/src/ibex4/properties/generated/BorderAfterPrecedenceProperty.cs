namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-after-precedence
    /// </summary>
    class BorderAfterPrecedenceProperty : ibex4.properties.bases.PrecedenceBaseProperty
    {
        public static string getPropertyName() 
        {
            return "border-after-precedence";
        }
        
        override public short getId()
        {
            return 190;
        }
        
        override public string getName()
        {
            return BorderAfterPrecedenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderAfterPrecedenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
