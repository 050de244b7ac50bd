namespace ibex4.svg.dom{
  
  /// <summary>
  /// Represent the possible exception type thrown by
  /// the DomException class.
  /// </summary>
  internal enum DomExceptionType{
    /// <summary>
    /// If index or size is negative, or greater than the
    /// allowed value.
    ///	</summary>
    IndexSizeErr  = 0,
      
    /// <summary>
    /// Not used in the DOM.
    /// </summary>
    DomstringSizeErr = 1,
      
    /// <summary>
    /// If a node is inserted somewhere it doesn't belong.
    /// </summary>
    HierarchyRequestErr = 2,
      
    /// <summary>
    /// If a node is used in a different document that the one
    /// that created it and the document doesn't support using
    /// nodes from other documents.
    /// </summary>
    WrongDocumentErr = 3,
      
    /// <summary>
    /// If illegal character is specified, for example in an element name.
    /// </summary>
    InvalidCharacterErr = 4,
      
    /// <summary>
    /// Applies to CharacterData to indicate that an operation does not
    /// apply to the type of node in question.
    /// </summary>
    NoDataAllowedErr = 5,

    /// <summary>
    ///	If an attempt is made to modify a node that is read-only
    /// in this DOM interface.
    /// </summary>
    NoModificationAllowedErr = 6,
      
    /// <summary>
    /// If an attempt is made to reference a node that doesn't exist.
    /// </summary>
    NotFoundErr = 7,
      
    /// <summary>
    /// If trying to use a feature of the DOM specification.
    /// </summary>
    NotSupportedErr = 8,
      
    /// <summary>
    /// If an atempt to use an attribut wich is in use is made.
    /// </summary>
    InuseAttributeErr = 9,
    
    /// <summary>
    /// If an attempt is made to use an object that is in an invalid state.
    /// </summary>			
    InvalidStateErr = 10,
      
    /// <summary>
    /// If an invalid or illegal string is specified.
    /// </summary>
    SyntaxErr = 11,
      
    /// <summary>
    /// If an attempt is made to modify the type of underlying object.
    /// </summary>
    InvalidModificationErr = 12,
      
    /// <summary>
    /// If an attempt is made to create or change an object in a way
    /// which is incorrect with regard to namespaces.
    /// </summary>			
    NamespaceErr = 13,

    /// <summary>
    /// If a parameter or an operation is not supported by the underlying object.
    ///	</summary>
    InvalidAccessErr = 14
  }
}
