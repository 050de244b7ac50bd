namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for pause-before
    /// </summary>
    class PauseBeforeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "pause-before";
        }
        
        override public short getId()
        {
            return 13;
        }
        
        override public string getName()
        {
            return PauseBeforeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PauseBeforeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
