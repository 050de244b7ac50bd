/*
 * Declares inline placers for citations, each passing its Behaviours value to
 * AbstractInlinePlacer, plus behaviour classes that add nothing and inherit all of
 * PCDATAPlacerBehaviour unchanged.
 */
namespace ibex4.layout;

internal class PageNumberCitationPlacer : AbstractInlinePlacer {
  public PageNumberCitationPlacer() : base(Behaviours.pagenumbercitation) {
  }
}

internal class ScalingValueCitationPlacer : AbstractInlinePlacer {
  public ScalingValueCitationPlacer() : base(Behaviours.scalingvaluecitation) {
  }
}

/// <summary>
/// An empty subclass: every member comes from PCDATAPlacerBehaviour, so this is a separate type
/// with the same behaviour.
/// </summary>
internal class PageNumberCitationPlacerBehaviour : PCDATAPlacerBehaviour {
}

internal class ScalingValueCitationPlacerBehaviour : PCDATAPlacerBehaviour {
}

internal class PageNumberCitationLastPlacer : AbstractInlinePlacer {
  public PageNumberCitationLastPlacer() : base(Behaviours.pagenumbercitationlast) {
  }
}

internal class PageNumberCitationLastPlacerBehaviour : PCDATAPlacerBehaviour {
}

internal class CustomPageNumberCitationPlacerBehaviour : PCDATAPlacerBehaviour {
}

internal class CustomPageNumberCitationOperationPlacerBehaviour : PCDATAPlacerBehaviour {
}

internal class CustomPageNumberCitationPlacer : AbstractInlinePlacer {
  public CustomPageNumberCitationPlacer() : base(Behaviours.custompagenumbercitation) {
  }
}

internal class CustomPageNumberOperationCitationPlacer : AbstractInlinePlacer {
  public CustomPageNumberOperationCitationPlacer() : base(Behaviours.custompagenumberoperationcitation) {
  }
}
