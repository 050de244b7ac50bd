/*
 * Defines bsep-block-progression-direction as a LengthPercentageInherit with id 291. It starts at
 * "0pt", given as a string with a unit suffix, not as a number. Its static and instance members
 * report the same name and default.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for bsep-block-progression-direction
    /// </summary>
    class BsepBlockProgressionDirectionProperty : LengthPercentageInherit
    {
        public static string getPropertyName() 
        {
            return "bsep-block-progression-direction";
        }
        
        override public short getId()
        {
            return 291;
        }
        
        /// <summary>
        /// The "0pt" string goes to setSpecified together with the rendering context, so the base
        /// class gets text to work with rather than a measured length.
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
            return BsepBlockProgressionDirectionProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BsepBlockProgressionDirectionProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
