namespace ibex4.svg.css{
  
	/// <summary>
	/// <para> This interface reflects the counter object defined by the counter-reset and counter-increment properties.</para>
  /// <para> See also the Counter interface in DOM level 2.</para>
  /// </summary>
  interface ICounter{
    
    /// <summary>
    /// <para> This is the label to display between successive counter values.</para>
    /// <para> Readonly</para>
    /// </summary>
    string Separator { get; }
    /// <summary>
    /// <para> This is the list style to apply to the counters.</para>
    /// <para> Readonly </para>
    /// </summary>
    string ListStyle { get; }
    /// <summary>
    /// <para> This is the name of the counter.</para>
    /// <para> Readonly </para>
    /// </summary>
    string Identifier { get; }
  }
  // ICounter
}
