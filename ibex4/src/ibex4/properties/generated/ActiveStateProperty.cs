namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for active-state
    /// </summary>
    class ActiveStateProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "active-state";
        }
        
        override public short getId()
        {
            return 148;
        }
        
        override public string getName()
        {
            return ActiveStateProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public ActiveStateProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
