namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for flow-map-reference
    /// </summary>
    class FlowMapReferenceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "flow-map-reference";
        }
        
        /// <summary>
        /// Each property has a fixed identifier; this one is 296. This class does not override
        /// initialise or provide getDefault.
        /// </summary>
        override public short getId()
        {
            return 296;
        }
        
        override public string getName()
        {
            return FlowMapReferenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FlowMapReferenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
