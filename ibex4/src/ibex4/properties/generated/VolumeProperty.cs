/*
 * Describes the string property "volume", id 25, whose initial value is "medium"; the static
 * members give its name and default without an instance.
 */
namespace ibex4.properties.generated
{
    using ibex4.properties.bases;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.properties;
    
    /// <summary>
    ///Generated class for volume
    /// </summary>
    class VolumeProperty : StringProperty
    {
        public static string getPropertyName() 
        {
            return "volume";
        }
        
        override public short getId()
        {
            return 25;
        }
        
        override public void initialise(RenderingContext rc)
        {
            // Duplicates the getDefault literal, so changing one without the other would leave new
            // instances and default queries disagreeing.
            this.setSpecified(rc, "medium");
        }
        
        public static string getDefault(RenderingContext rc)
        {
            return "medium";
        }
        
        override public string getName()
        {
            return VolumeProperty.getPropertyName();
        }


        /* This is a normal property, so we want to inherit during construction. */
        public VolumeProperty(RenderingContext rc): base(rc)
        {
            
        }
        
    }
}
