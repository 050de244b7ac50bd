namespace ibex4.destinations.pdf;

/// <summary>
/// Object numbers start at 1, so 0 can mean "not yet numbered".
/// </summary>
internal class ObjectNumberer {
	// We start at 1, because we use 0 as a sentinel meaning not yet set.
  private int _number = 1;

  public int getNext() {
    int retVal = _number;
    _number++;
    return retVal;
  }

  public int getCurrent() {
    return _number;
  }    
}
