/*
 * Describes the absolute-position property as a StringProperty: a fixed id, its name, and a
 * default of "auto" applied when an instance is initialised.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for absolute-position
    /// </summary>
    class AbsolutePositionProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "absolute-position";
        }
        
        override public short getId()
        {
            return 3;
        }
        
        /// <summary>
        /// Goes through setSpecified with the same "auto" that getDefault returns, so the two
        /// literals must be changed together.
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
        /// Delegates to the static getPropertyName so the instance name and the static name stay
        /// the same string.
        /// </summary>
        override public string getName()
        {
            return AbsolutePositionProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public AbsolutePositionProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
