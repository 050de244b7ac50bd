namespace ibex4.properties.generated
{
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for name
    /// </summary>
    class NameProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "name";
        }
        
        override public short getId()
        {
            return 332;
        }
        
        /// <summary>
        /// The default is an empty string, not null. It matches getDefault, so change both
        /// together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "";
        }
        
        override public string getName()
        {
            return NameProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public NameProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
