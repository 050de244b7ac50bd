namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for mime-type
    /// </summary>
    class MimeTypeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "mime-type";
        }
        
        override public short getId()
        {
            return 270;
        }
        
        override public string getName()
        {
            return MimeTypeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public MimeTypeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
