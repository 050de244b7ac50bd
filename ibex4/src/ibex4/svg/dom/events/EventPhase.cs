namespace ibex4.svg.dom.events{
  
  /// <summary>
  /// The phase of flow when an event occures.
  /// </summary>
  internal enum EventPhase : int{
    /// <summary>
    /// The current event is in the capture phase.
    /// </summary>
    CapturingPhase  = 1, 
      
    /// <summary>
    /// The event is currently being evaluated at the event target.
    /// </summary>
    AtTarget        = 2,
      
    /// <summary>
    /// The current event phase is the bubbling phase
    /// </summary>
    BubblingPhase   = 3
  }
  
}
