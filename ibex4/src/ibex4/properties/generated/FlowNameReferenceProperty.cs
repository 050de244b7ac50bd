namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for flow-name-reference
    /// </summary>
    class FlowNameReferenceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "flow-name-reference";
        }
        
        /// <summary>
        /// Each property has a fixed identifier; this one is 295. This class does not override
        /// initialise or provide getDefault.
        /// </summary>
        override public short getId()
        {
            return 295;
        }
        
        override public string getName()
        {
            return FlowNameReferenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FlowNameReferenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
