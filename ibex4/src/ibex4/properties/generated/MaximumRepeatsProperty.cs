namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for maximum-repeats
    /// </summary>
    class MaximumRepeatsProperty : ibex4.properties.bases.HandCodedMaximumRepeatsProperty
    {
        public static string getPropertyName() 
        {
            return "maximum-repeats";
        }
        
        override public short getId()
        {
            return 182;
        }
        
        override public string getName()
        {
            return MaximumRepeatsProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MaximumRepeatsProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
