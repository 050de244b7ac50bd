/*
 * Defines the padding-right property on top of LengthPercentageInherit and passes the rendering
 * context and ePercentRefersTo.width to the base constructor. It reports its name and the fixed id
 * 63, and its initialise step seeds the specified value with 0pt, matching what the static
 * getDefault returns.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for padding-right
    /// </summary>
    class PaddingRightProperty : ibex4.properties.bases.LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "padding-right";
        }
        
        override public short getId()
        {
            return 63;
        }
        
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        /// <summary>
        /// Delegates to the static getPropertyName, so the instance name and the static name come
        /// from one literal and cannot drift apart.
        /// </summary>
        override public string getName()
        {
            return PaddingRightProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PaddingRightProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.width)
        {
            
        }
        
    }
}
