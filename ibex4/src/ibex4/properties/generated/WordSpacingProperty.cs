/*
 * Describes "word-spacing", id 124, on the NormalLengthSpaceInherit base, with an initial value of
 * the keyword "normal" rather than a length.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for word-spacing
    /// </summary>
    class WordSpacingProperty : ibex4.properties.bases.NormalLengthSpaceInherit
    {
        public static string getPropertyName() 
        {
            return "word-spacing";
        }
        
        override public short getId()
        {
            return 124;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Passes the keyword as text, matching getDefault; neither calls the other, so a new
            // default must be written in both.
            this.setSpecified(rc, "normal");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "normal";
        }
        
        override public string getName()
        {
            return WordSpacingProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public WordSpacingProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
