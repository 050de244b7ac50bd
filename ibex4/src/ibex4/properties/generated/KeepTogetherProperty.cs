/*
 * Defines keep-together on top of KeepInherit, supplying its name, a fixed id, and an "auto"
 * starting value that matches its default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for keep-together
    /// </summary>
    class KeepTogetherProperty : ibex4.properties.compound.KeepInherit
    {
        public static string getPropertyName() 
        {
            return "keep-together";
        }
        
        override public short getId()
        {
            return 133;
        }
        
        /// <summary>
        /// Hands "auto" to setSpecified as text, the same literal getDefault returns, so the two
        /// must be edited together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "auto");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "auto";
        }
        
        /// <summary>
        /// Routes through getPropertyName so the name is written once.
        /// </summary>
        override public string getName()
        {
            return KeepTogetherProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public KeepTogetherProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
