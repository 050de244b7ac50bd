/*
 * Declares the "ibex:bleed-left-width" property on the LengthPercentageInherit base with id 293,
 * and reports its name through both a static and an instance accessor.
 */
using System;

using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.generated {
internal class Ibex_bleedLeftWidthProperty : xslfo.properties.bases.LengthPercentageInherit  {

public static String getPropertyName() {
    return "ibex:bleed-left-width";
}

public override short getId() {
    return 293;
}

/// <summary>
/// The "0pt" passed to setSpecified repeats the literal that getDefault returns, so both must
/// change together.
/// </summary>
public override void initialise(RenderingContext rc) {
    setSpecified(rc, "0pt");
}

public static String getDefault(RenderingContext rc) {
    return "0pt";
}

public override String getName() {
    return getPropertyName();
}

    public Ibex_bleedLeftWidthProperty(RenderingContext rc) : base(rc) {
    }


}
;
}
