using ibex4.collections;
using ibex4.destinations;
using ibex4.logical;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects {
	/// <summary>
	/// Active formatting object.
	/// an FONode is an object which represents both the inline and block level objects of the formatting objects structure and can 
	/// be used as reference points in the debug method
	/// for details on the attributes please refer to Section 6.6.11
	/// </summary>
	internal class FONode : ObjectWithAttributes, IVisitable {
		/// <summary>
		/// All state lives in ObjectWithAttributes. This class only supplies overridable defaults.
		/// </summary>
		public FONode(RenderingContext rc):base(rc){}

		/// <summary>
		/// usually the same as empty() but for BasicLink which will create areas ie boxes
		/// even if it has no children.
		/// </summary>
		/// <returns>bool</returns>
		public virtual bool createsOutOfLineAreas(){return false;}

		/// <summary>
		/// overridden
		/// </summary>
		/// <returns>bool</returns>
		public virtual bool empty(){return true;}
		/// <summary>
		/// force the parent of all children of this to point to this in a new clone
		/// for use by clone() only
		/// </summary>
		/// <param name="children"></param>
		/// <param name="clone"></param>
		protected void setParentOfAllChildrenInCollection(ObjectWithAttributes clone,GenericList children){
			// Nothing is reparented when GenericList.empty reports the list empty.
			if (!GenericList.empty(children)) {
				foreach(ObjectWithAttributes child in children) {
					// Each child is pointed at the clone, so walking up from a cloned child
					// reaches the clone rather than the node it was copied from.
					child.setParent(clone);
				}
			}
		}
		/// <summary>
		/// FONode also handles visitors
		/// </summary>
		/// <see cref="IVisitor"/>
		public virtual void accept(IVisitor visitor) { //implemented in all derived concrete classes
        	}
		/// <summary>
		/// Clone function has moved to this class, see notes in 
		/// BasicDisplayArea for detail.
		/// </summary>
		/// <see cref="BasicDisplayArea"/>
		public override object clone(int min_y) {
        	// No extra copying here. Derived classes that own children must reparent them
        	// themselves.
        	return base.clone(min_y);
        }


	}
}
