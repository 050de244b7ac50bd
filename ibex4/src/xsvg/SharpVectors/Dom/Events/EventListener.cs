namespace xsvg.SharpVectors.Dom.Events{
  
  /// <summary>
  /// The method to call as a result of event callback.
  /// </summary>
  internal delegate void EventListener(IEvent e);
}
