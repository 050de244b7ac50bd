/*
 * Declares the "ibex:trim-top-width" property on the LengthPercentageInherit base with id 297, and
 * reports its name through both a static and an instance accessor.
 */
using System;

using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.generated {
internal class Ibex_trimTopWidthProperty : xslfo.properties.bases.LengthPercentageInherit  {

public static String getPropertyName() {
    return "ibex:trim-top-width";
}

public override short getId() {
    return 297;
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

    public Ibex_trimTopWidthProperty(RenderingContext rc) : base(rc) {
    }


}
;
}
