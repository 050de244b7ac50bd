namespace xsvg.SharpVectors.Dom.Events{
  
  /// <summary>
  /// Document support for events.
  /// </summary>
  internal interface IDocumentEvent{
    
    /// <summary>
    /// Creates event object.
    /// </summary>
    IEvent CreateEvent(string eventType);
    
    /// <summary>
    /// Test if the eventing specified by namespaceUri and type
    /// are supported by this implementation.
    /// </summary>
    bool CanDispatch(string namespaceUri, string type);
  }  
}
