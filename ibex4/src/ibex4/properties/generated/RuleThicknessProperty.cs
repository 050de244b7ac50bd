/*
 * Defines the rule-thickness property on the Length base. It reports its name and the fixed id
 * 147. Its initialise step seeds the specified value with 1.0pt, and the static getDefault returns
 * that same string for callers that have no instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for rule-thickness
    /// </summary>
    class RuleThicknessProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName() 
        {
            return "rule-thickness";
        }
        
        override public short getId()
        {
            return 147;
        }
        
        /// <summary>
        /// The length is passed as text with its unit, matching getDefault, and both literals must
        /// be edited together.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "1.0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "1.0pt";
        }
        
        override public string getName()
        {
            return RuleThicknessProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public RuleThicknessProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
