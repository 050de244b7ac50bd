using System.Text;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects {
	/// <summary>
	/// the title of a bookmark - its text is gathered from its children
	/// </summary>
	internal class FOBookmarkTitle : FOInline {
		/// <summary>
		/// Behaves as an FOInline that gives up inline children and is used only for its text.
		/// </summary>
		public FOBookmarkTitle(RenderingContext rc) : base(rc) {
			}
		public override bool getAllowsText(){
			return(true);
			}
		/// <summary>
		/// join up the text of every child that can give us some
		/// </summary>
		/// <returns></returns>
		public string extractTextFromChildElements(){
			StringBuilder text = new StringBuilder();
			// The text of the children is joined in child order with no separator. Children that
			// are not IExtractable add nothing. An empty title gives "".
			if(!empty()){
				foreach(FONode child in _children){
					if(child is IExtractable){
						IExtractable source = (IExtractable)child;
						text.Append(source.extractTextFromChildElements());
						}
					}
				}
			return text.ToString();
			}
		public override bool getCanContainInlineLevelChildren(){
			return(false);
			}
		}
	}
