namespace xsvg.SharpVectors.Dom{
  
  /// <summary>
  /// Designed to hold a collection of nodes (NodeCollection).
  /// </summary>
  /// <remarks>
  /// Note: Specification of NodeList insists on ability to access
  /// the nodes by the number (index).
  /// </remarks>
  interface INodeList{
    // __NODELIST DOM INTERFACE__

    /// <summary>
    /// Return node from i-th position of the NodeList (the first has index
    /// 0 - not 1). Returned value has type INode. In case of invalid index value the
    /// null is returned (without exception raising).
    /// </summary>
    INode this[ulong index]{ get;}

    /// <summary>
    /// Return the number of nodes in NodeList.
    /// </summary>
    ulong Count{ get;}

  }//INodeList
}//dom
