/*
 * Defines ibex:bleed-right-width as a LengthPercentageInherit with id 301 that also carries the
 * NotParseable interface. Its default is "0pt", given both by the static getDefault and by
 * initialise.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for ibex:bleed-right-width
    /// </summary>
    class Ibex_bleedRightWidthProperty : LengthPercentageInherit, ibex4.interfaces.NotParseable
    {
        public static string getPropertyName() 
        {
            return "ibex:bleed-right-width";
        }
        
        override public short getId()
        {
            return 301;
        }
        
        /// <summary>
        /// Sets "0pt" through setSpecified using the supplied rendering context; keep this in step
        /// with getDefault.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0pt");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }
        
        /// <summary>
        /// Returns the static name, which includes the "ibex:" prefix.
        /// </summary>
        override public string getName()
        {
            return Ibex_bleedRightWidthProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public Ibex_bleedRightWidthProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
