/*
 * An integer-typed property that also accepts the keyword "force". That keyword sets a forced flag
 * instead of being parsed as a number.
 */
namespace ibex4.properties.bases
{
    using ibex4.constants;
    using ibex4.renderer;
    using System;

    internal abstract class Precedence : Property
    {
        private bool _boolean;

        public Precedence(RenderingContext rc) : base(rc)
        {
            this._type = ePropertyType.integer;
        }

        public bool isForced()
        {
            return this._boolean;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // Exact, case-sensitive match; anything else, including "Force", goes to the base
            // parser. Once set, the flag is never cleared by later calls.
            if ("force".Equals(s))
            {
                this._boolean = true;
            }
            else
            {
                base.setSpecified(rc, s);
            }
        }
    }
}
