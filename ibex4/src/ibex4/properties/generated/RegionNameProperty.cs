namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for region-name
    /// </summary>
    class RegionNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "region-name";
        }
        
        override public short getId()
        {
            return 189;
        }
        
        override public string getName()
        {
            return RegionNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RegionNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
