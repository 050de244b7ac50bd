namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for grouping-size
    /// </summary>
    class GroupingSizeProperty : ibex4.properties.bases.NumberProp
    {
        public static string getPropertyName() 
        {
            return "grouping-size";
        }
        
        override public short getId()
        {
            return 170;
        }
        
        override public string getName()
        {
            return GroupingSizeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public GroupingSizeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
