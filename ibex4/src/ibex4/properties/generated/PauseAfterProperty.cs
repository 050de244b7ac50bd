namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for pause-after
    /// </summary>
    class PauseAfterProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "pause-after";
        }
        
        override public short getId()
        {
            return 12;
        }
        
        override public string getName()
        {
            return PauseAfterProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PauseAfterProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
