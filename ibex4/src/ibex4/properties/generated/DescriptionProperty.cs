namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for description
    /// </summary>
    class DescriptionProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "description";
        }
        
        override public short getId()
        {
            return 269;
        }
        
        override public string getName()
        {
            return DescriptionProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public DescriptionProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
