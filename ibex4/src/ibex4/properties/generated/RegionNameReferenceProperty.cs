namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for region-name-reference
    /// </summary>
    class RegionNameReferenceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "region-name-reference";
        }
        
        /// <summary>
        /// Each property has a fixed identifier; this one is 297. This class does not override
        /// initialise or provide getDefault.
        /// </summary>
        override public short getId()
        {
            return 297;
        }
        
        override public string getName()
        {
            return RegionNameReferenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RegionNameReferenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
