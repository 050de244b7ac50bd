namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for leader-length
    /// </summary>
    class LeaderLengthProperty : ibex4.properties.bases.HandCodedLeaderLengthProperty
    {
        public static string getPropertyName() 
        {
            return "leader-length";
        }
        
        override public short getId()
        {
            return 145;
        }
        
        override public string getName()
        {
            return LeaderLengthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public LeaderLengthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
