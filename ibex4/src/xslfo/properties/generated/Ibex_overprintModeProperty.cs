/*
 * Declares the "ibex:overprint-mode" property on the IntegerInherit base with id 304, and reports
 * its name through both a static and an instance accessor.
 */
using System;

using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.generated {
internal class Ibex_overprintModeProperty : xslfo.properties.bases.IntegerInherit  {

public static String getPropertyName() {
    return "ibex:overprint-mode";
}

public override short getId() {
    return 304;
}

/// <summary>
/// The "false" passed to setSpecified repeats the literal that getDefault returns, so both must
/// change together.
/// </summary>
public override void initialise(RenderingContext rc) {
    setSpecified(rc, "false");
}

public static String getDefault(RenderingContext rc) {
    return "false";
}

public override String getName() {
    return getPropertyName();
}

    public Ibex_overprintModeProperty(RenderingContext rc) : base(rc) {
    }


}
;
}
