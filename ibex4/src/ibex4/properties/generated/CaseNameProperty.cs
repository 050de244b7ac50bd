namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for case-name
    /// </summary>
    class CaseNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "case-name";
        }
        
        override public short getId()
        {
            return 150;
        }
        
        override public string getName()
        {
            return CaseNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public CaseNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
