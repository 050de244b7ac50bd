namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for grouping-separator
    /// </summary>
    class GroupingSeparatorProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "grouping-separator";
        }
        
        override public short getId()
        {
            return 169;
        }
        
        override public string getName()
        {
            return GroupingSeparatorProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public GroupingSeparatorProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
