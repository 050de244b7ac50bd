namespace xsvg.SharpVectors.Dom.Events{

  /// <summary>
  /// Support for internal interface for IEventTarget.
  /// Provides methods not required by the specification, but
  /// implemented by this Svg.Dom.
  /// </summary>
  internal interface IEventTargetSupport : IEventTarget{
   
    /// <summary>
    /// Totaly replace standard Dispatch Event for an event.
    /// Enables better and easier control over the event
    /// (ie it allows to replace a currentTarget or eventPhase).
    /// </summary>
    void FireEvent(IEvent evt);    
    
  }//IEventTargetSupport
}
