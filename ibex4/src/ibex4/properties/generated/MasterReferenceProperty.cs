namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for master-reference
    /// </summary>
    class MasterReferenceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "master-reference";
        }
        
        override public short getId()
        {
            return 181;
        }
        
        override public string getName()
        {
            return MasterReferenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MasterReferenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
