/*
 * Defines the padding-left property on top of LengthPercentageInherit and passes the rendering
 * context and ePercentRefersTo.width to the base constructor. It reports its name and the fixed id
 * 62, and its initialise step seeds the specified value with 0pt, the same text that the static
 * getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for padding-left
    /// </summary>
    class PaddingLeftProperty : ibex4.properties.bases.LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "padding-left";
        }
        
        override public short getId()
        {
            return 62;
        }
        
        /// <summary>
        /// Uses the same 0pt literal as getDefault, so changing one without the other makes the
        /// seeded value and the reported default disagree.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        override public string getName()
        {
            return PaddingLeftProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PaddingLeftProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.width)
        {
            
        }
        
    }
}
