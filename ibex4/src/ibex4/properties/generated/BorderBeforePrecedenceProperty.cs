namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for border-before-precedence
    /// </summary>
    class BorderBeforePrecedenceProperty : ibex4.properties.bases.PrecedenceBaseProperty
    {
        public static string getPropertyName() 
        {
            return "border-before-precedence";
        }
        
        override public short getId()
        {
            return 191;
        }
        
        override public string getName()
        {
            return BorderBeforePrecedenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BorderBeforePrecedenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
