namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for voice-family
    /// </summary>
    class VoiceFamilyProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "voice-family";
        }
        
        override public short getId()
        {
            return 24;
        }
        
        override public string getName()
        {
            return VoiceFamilyProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public VoiceFamilyProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
