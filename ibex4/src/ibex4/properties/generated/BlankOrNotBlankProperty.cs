/*
 * Describes blank-or-not-blank as a string-valued property, supplying its name, fixed id and "any"
 * starting value to the StringProperty base.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for blank-or-not-blank
    /// </summary>
    class BlankOrNotBlankProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "blank-or-not-blank";
        }
        
        /// <summary>
        /// The id is the constant 172, so it is the same for every instance.
        /// </summary>
        override public short getId()
        {
            return 172;
        }
        
        /// <summary>
        /// Stores "any" through the base setter, which matches getDefault; the two literals are
        /// written separately, so changing one alone makes them disagree.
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
        /// Delegates to the static name.
        /// </summary>
        override public string getName()
        {
            return BlankOrNotBlankProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BlankOrNotBlankProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
