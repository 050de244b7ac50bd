/*
 * Defines the precedence property as a StringProperty. It reports its name and the fixed id 188,
 * and its initialise step stores the text false, not a boolean, as the specified value, exactly as
 * the static getDefault returns it.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for precedence
    /// </summary>
    class PrecedenceProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "precedence";
        }
        
        override public short getId()
        {
            return 188;
        }
        
        /// <summary>
        /// The default is a string literal handled by StringProperty, and it must match the one in
        /// getDefault.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "false");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "false";
        }
        
        override public string getName()
        {
            return PrecedenceProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PrecedenceProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
