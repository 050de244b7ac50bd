/*
 * Describes background-position-horizontal on the BackgroundPositionHorizontal base, with an
 * initial value of "0%" set through setSpecified and reported by getDefault.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for background-position-horizontal
    /// </summary>
    class BackgroundPositionHorizontalProperty : ibex4.properties.bases.BackgroundPositionHorizontal
    {
        public static string getPropertyName() 
        {
            return "background-position-horizontal";
        }
        
        override public short getId()
        {
            return 30;
        }
        
        /// <summary>
        /// The default is a percentage string, "0%", not a number; it is handed to the base class's
        /// setSpecified as text.
        /// </summary>
        override public void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0%");
        }
        
        /// <summary>
        /// Ignores its RenderingContext and returns the same literal that initialise uses.
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "0%";
        }
        
        override public string getName()
        {
            return BackgroundPositionHorizontalProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public BackgroundPositionHorizontalProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
