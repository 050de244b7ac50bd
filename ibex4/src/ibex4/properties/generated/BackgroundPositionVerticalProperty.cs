/*
 * Describes background-position-vertical on the BackgroundPositionVertical base, with an initial
 * value of "0%" set through setSpecified and reported by getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-position-vertical
    /// </summary>
    class BackgroundPositionVerticalProperty : ibex4.properties.bases.BackgroundPositionVertical
    {
        public static string getPropertyName() 
        {
            return "background-position-vertical";
        }
        
        override public short getId()
        {
            return 31;
        }
        
        /// <summary>
        /// The default is the percentage text "0%", given to the base class's setSpecified; the
        /// literal in getDefault must match it.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0%");
        }
        
        /// <summary>
        /// Ignores its RenderingContext and returns the same constant that initialise applies.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "0%";
        }
        
        override public string getName()
        {
            return BackgroundPositionVerticalProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundPositionVerticalProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
