/*
 * Describes the string property "switch-to", id 158, whose value starts at "xsl-any"; the static
 * getDefault returns the same value that initialise sets, and getName forwards to getPropertyName.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for switch-to
    /// </summary>
    class SwitchToProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "switch-to";
        }
        
        override public short getId()
        {
            return 158;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Writes the literal directly, so a changed default must also be made in getDefault
            // below.
            this.setSpecified(rc, "xsl-any");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "xsl-any";
        }
        
        override public string getName()
        {
            return SwitchToProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public SwitchToProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
