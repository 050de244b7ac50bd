namespace  xsvg.SharpVectors.Dom.Events{
  
  /// <summary>
  /// This is an extension of IEvent interface providing custom methods
  /// for Svg.Events (to handle event propagation).
  /// </summary>
  internal interface ICustomEvent : IEvent{
    
    /// <summary>
    /// Only getters are declared, so implementers decide how these stopped states get set.
    /// </summary>
    bool IsPropagationStopped{
      get;
    }
    

    bool IsImmediatePropagationStopped{
      get;
    }    
    
    /// <summary>
    /// Allows to replace target, currentTarget and phase
    /// after the event is dispatched.
    /// </summary>
    void SetDispatchState(IEventTarget target, ushort phase);

  }//ICustomEvent
}
