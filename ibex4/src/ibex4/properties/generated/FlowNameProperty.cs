namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for flow-name
    /// </summary>
    class FlowNameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "flow-name";
        }
        
        override public short getId()
        {
            return 177;
        }
        
        override public string getName()
        {
            return FlowNameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public FlowNameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
