/*
 * Defines odd-or-even as a StringProperty, supplying its name, a fixed id, and an "any" starting
 * value that equals its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for odd-or-even
    /// </summary>
    class OddOrEvenProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "odd-or-even";
        }
        
        override public short getId()
        {
            return 184;
        }
        
        /// <summary>
        /// Gives setSpecified the text "any", the same literal getDefault returns, so keep the two
        /// in step when editing.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "any");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "any";
        }
        
        /// <summary>
        /// Delegates to the static name so both accessors match.
        /// </summary>
        override public string getName()
        {
            return OddOrEvenProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public OddOrEvenProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
