using ibex4.collections;
namespace ibex4.utils
{
	/// <summary> Bookmark : Used by OutlineCreator for building a tree of Outline
	/// objects which are used by DocumentWriter for creating the outlines in PDF.
	/// 
	/// Started using ibex4.logical.ObjectWithAttributes to hold attributes, because
	/// the top bookmark element has already cleared the attributes in currentObjectWithAttrs
	/// in OutlineCreator.
	/// </summary>
	class Bookmark:logical.ObjectWithAttributes {
		/// <summary>
		/// Children are kept in insertion order, so the outline tree shows them in the order they
		/// were added.
		/// </summary>
		private GenericList _children = new GenericList();

		public Bookmark(ibex4.renderer.RenderingContext rc):base(rc) {}

		/// <summary> Add a child bookmark to this one.
		/// 
		/// </summary>
		/// <param name="child">- the child to add
		/// 
		/// </param>
		public void  addChild(Bookmark child) {
			_children.Add(child);
		}

		/// <summary> Return a bookmark's children.
		/// 
		/// </summary>
		/// <returns> the child bookmarks
		/// </returns>
		public GenericList getChildren() {
			// The live list is returned, not a copy, so callers that change it change this
			// bookmark's children.
			return _children;
		}
	}
}
