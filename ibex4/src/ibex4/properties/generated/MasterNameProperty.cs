namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for master-name
    /// </summary>
    class MasterNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "master-name";
        }
        
        override public short getId()
        {
            return 180;
        }
        
        override public string getName()
        {
            return MasterNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MasterNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
