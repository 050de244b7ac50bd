namespace ibex4.svg.dom.events{

  /// <summary>
  /// Event exception types.
  /// </summary>
  internal enum EventExceptionCode{
    /// <summary>
    /// If the Event's type was not specified by initializing the EventInstance's interface method
    /// before the method was invoked. 
    /// </summary>
    UnspecifiedEventTypeErr = 0,
    /// <summary>
    /// If the DispatchEvent method is called and the specified event has not been
    /// initialized. 
    /// </summary>
    DispatchRequestErr
  }
}
