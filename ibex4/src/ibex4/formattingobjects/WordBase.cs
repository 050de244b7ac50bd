using ibex4.collections;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects{
	internal abstract class WordBase : InlineLevelNode{
		protected GenericList _text_objects_created_by_this_word;

		public WordBase(RenderingContext rc):base(rc){}
		public WordBase(RenderingContext rc,float fs,LogicalPage page):base(rc){setFontSize(fs);}
		public override void calculateWidth(RenderingContext rc,InlineLevelNode previousOnLine){
			// Only words with no children recompute their width here.
			if(empty()){recalculateWidth();}
			}
		/// <summary>
		/// all words return true - everything else returns false
		/// </summary>
		/// <remarks>words do not want to create TextObjects if they are the
		/// victim of a line-canceler during line page break attempts, so they
		/// should be told if they should ask for these information.
		/// false =>advisory</remarks>
		/// <returns></returns>
		public virtual bool getShouldCreateTextObject(){return true;}
		/// <summary>
		/// most words are still writeable
		/// </summary>
		/// <returns></returns>
		public virtual IPDFWriter getWriter(){return WriterFactory.wordWriter;}

		/// <summary>
		/// override to do someting with the array of text objects created
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="anno"></param>
		public virtual void generatePlacementRecords(RenderingContext rc,Annotation anno){
			// With no annotation, the text object list is kept rather than cleared.
			if(anno==null || GenericList.empty(_text_objects_created_by_this_word)){return;}//no annos - dont want placemnet records for them
			foreach(TextObject o in _text_objects_created_by_this_word){
				PlacementRecord p = new PlacementRecord(o.getLocalSpaceStartOffset(),o.getLocalSpaceBeforeOffset(), o.getCachedFontSize(),o.getSourceAreaWidthMps(),o.getSourceAreaHeightMps(),o.getTransform());
				anno.addPlacementRecord(p);
				}
			// Cleared after use, so a later call does not add the same placement records again.
			_text_objects_created_by_this_word.clear();
			}
		/// <summary>
		/// words usually have no children - mark them as having a REALValue
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="depth"></param>
		/// <returns></returns>
		public override ibex4.utils.columnwidthcalcs.AutoData getCalculateAutoDataImpl(RenderingContext rc,int depth){
			ibex4.utils.columnwidthcalcs.AutoData ret = new ibex4.utils.columnwidthcalcs.AutoData();
			bool explicitly=checkForSpecifiedWidths(ret);
			if(explicitly){return ret;}//#######################################
			// An empty word returns a zero-filled AutoData. Otherwise it returns null, and
			// FOInline skips null results when combining children.
			if(empty()){
				return ret;
				}else{
				return null;
				}
			}
		/// <summary>
		/// Left empty on purpose, so words never take anything up from a last child.
		/// </summary>
		public override void promoteFromLastChild() {
			}
		}
	}
