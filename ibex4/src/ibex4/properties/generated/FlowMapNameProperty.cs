namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for flow-map-name
    /// </summary>
    class FlowMapNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "flow-map-name";
        }
        
        /// <summary>
        /// Each property has a fixed identifier; this one is 294. This class does not override
        /// initialise or provide getDefault.
        /// </summary>
        override public short getId()
        {
            return 294;
        }
        
        override public string getName()
        {
            return FlowMapNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FlowMapNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
