/*
 * Describes "widows", id 137, on the IntegerInherit base, with an initial value of "2"; the static
 * members report its name and default without an instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for widows
    /// </summary>
    class WidowsProperty : ibex4.properties.bases.IntegerInherit
    {
        public static string getPropertyName() 
        {
            return "widows";
        }
        
        override public short getId()
        {
            return 137;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // The integer is passed as the text "2", the same string getDefault returns, and the
            // two must be kept equal by hand.
            this.setSpecified(rc, "2");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "2";
        }
        
        override public string getName()
        {
            return WidowsProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public WidowsProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
