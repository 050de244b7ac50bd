/*
 * Defines the rule-style property as a StringProperty. It reports its name and the fixed id 146,
 * and its initialise step stores solid as the specified value, the same text that the static
 * getDefault returns for callers that have no instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for rule-style
    /// </summary>
    class RuleStyleProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "rule-style";
        }
        
        override public short getId()
        {
            return 146;
        }
        
        /// <summary>
        /// Keep solid in step with getDefault, so the seeded value and the advertised default
        /// agree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "solid");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "solid";
        }
        
        override public string getName()
        {
            return RuleStyleProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RuleStyleProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
