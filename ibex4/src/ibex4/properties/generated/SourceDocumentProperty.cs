/*
 * Defines the source-document property on UriNoneInherit. It reports its name and the fixed id 1.
 * Its initialise step seeds the specified value with the text none, which the base is left to
 * interpret, and the static getDefault returns the same string.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for source-document
    /// </summary>
    class SourceDocumentProperty : ibex4.properties.bases.UriNoneInherit
    {
        public static string getPropertyName() 
        {
            return "source-document";
        }
        
        override public short getId()
        {
            return 1;
        }
        
        /// <summary>
        /// Uses the same none literal as getDefault, so editing only one would make the seeded
        /// value and the default disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "none");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "none";
        }
        
        override public string getName()
        {
            return SourceDocumentProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SourceDocumentProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
