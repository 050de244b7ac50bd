/*
 * Declares the "ibex:overprint-nonstroking" property directly on Property with id 303, and reports
 * its name through a static and an instance accessor.
 */
using System;

using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.generated {
internal class Ibex_overprintNonstrokingProperty : Property  {

public static String getPropertyName() {
    return "ibex:overprint-nonstroking";
}

public override short getId() {
    return 303;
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

    public Ibex_overprintNonstrokingProperty(RenderingContext rc) : base(rc) {
    }


}
;
}
