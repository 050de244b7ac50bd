/*
 * A shared integer-inherit base for the within-line, within-page and within-column keep
 * components, each of which only supplies its name. The base warns when a keep value is given as
 * "true" and then still passes that value to the inherited setSpecified, so parsing is left to
 * IntegerInherit. Each subclass exposes its name through a static getPropertyName, which getName
 * returns, so the name is available without an instance.
 */
using ibex4.exceptions;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for KeepWithinXXProperty.
    /// </summary>
    abstract class KeepWithinXXProperty : IntegerInherit
    {

        public KeepWithinXXProperty(RenderingContext rc) : base(rc) {}

        public override void setSpecified(RenderingContext rc, string s) {
            if ("true".Equals(s)) {
                // This only warns; the value is not replaced by "always".
                Logger.getLogger().warning("a keep-together attribute has a value of 'true'. This should be 'always'");
            }
            base.setSpecified(rc, s);
        }

    }

    class KeepWithinLineProperty : KeepWithinXXProperty
    {
        public KeepWithinLineProperty(RenderingContext rc) : base(rc) { }


        public static string getPropertyName()
        {
            return "within-line";
        }

        public override string getName()
        {
            return getPropertyName();
        }
    }

    class KeepWithinPageProperty : KeepWithinXXProperty
    {
        public KeepWithinPageProperty(RenderingContext rc) : base(rc) { }

        public static string getPropertyName()
        {
            return "within-page";
        }
        public override string getName()
        {
            return getPropertyName();
        }
    }

    class KeepWithinColumnProperty : KeepWithinXXProperty
    {
        public KeepWithinColumnProperty(RenderingContext rc) : base(rc) { }

        public static string getPropertyName()
        {
            return "within-column";
        }

        public override string getName()
        {
            return getPropertyName();
        }
    }
}
