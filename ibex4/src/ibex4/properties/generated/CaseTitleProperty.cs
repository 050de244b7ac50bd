namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for case-title
    /// </summary>
    class CaseTitleProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "case-title";
        }
        
        override public short getId()
        {
            return 151;
        }
        
        override public string getName()
        {
            return CaseTitleProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public CaseTitleProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
