/*
 * Defines the padding-top property on LengthPercentageInherit and passes ePercentRefersTo.width to
 * the base constructor together with the rendering context. It reports its name and the fixed id
 * 60, and its initialise step seeds the specified value with 0pt, matching the static getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for padding-top
    /// </summary>
    class PaddingTopProperty : ibex4.properties.bases.LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "padding-top";
        }
        
        override public short getId()
        {
            return 60;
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
        /// Routes through the static getPropertyName, so lookups by instance and by type see the
        /// same padding-top text.
        /// </summary>
        override public string getName()
        {
            return PaddingTopProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public PaddingTopProperty(RenderingContext rc): base(rc, ibex4.constants.ePercentRefersTo.width)
        {
            
        }
        
    }
}
