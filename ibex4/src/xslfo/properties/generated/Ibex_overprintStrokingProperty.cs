/*
 * Declares the "ibex:overprint-stroking" property directly on Property with id 302, and reports
 * its name through a static and an instance accessor.
 */
using System;

using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.generated {
internal class Ibex_overprintStrokingProperty : Property  {

public static String getPropertyName() {
    return "ibex:overprint-stroking";
}

public override short getId() {
    return 302;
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

    public Ibex_overprintStrokingProperty(RenderingContext rc) : base(rc) {
    }


}
;
}
