/*
 * Records, for one attributed layout object placed on a PDF page, its id and index-key properties
 * in the rendering context. collectIds runs the id step first and the index-key step second. Each
 * id is saved with its logical page number and the object number of its page sequence. The page
 * also gets one empty, positioned text object per id, which gives the id a place on that page.
 */
using torbera.destinations.pdf;
using xslfo.logical;
using xslfo.renderer;

namespace xslfo.destinations.pdf.writers
{
	class IDCollector
	{
		protected void collectIds(PDFPage page,ObjectWithAttributes source) {
			 collectIdAttributes(page,source);
			 collectIndexKeyAttributes(page,source);
		}
        protected void collectIndexKeyAttributes(PDFPage page,ObjectWithAttributes source)
        {
            // Only a non-empty key is saved. The boolean passed to saveIndexEntry is true for an
            // unsplit object or the leading fragment of a split one, and false for every
            // continuation fragment.
            if (source.hasProperty(constants.Prop.INDEX_KEY)) {                 
                string key=source.get(constants.Prop.INDEX_KEY).getString(source);
                if (key != null && key.Length>0) {
                    int number=page.getLogical().getLogicalPageNumber();
                    /*
                    * We will add element with begin range to a
                    * future range.
                    */
                    if (source.hasNotBeenSplit() || source.isLeadingPart()) {
                        page.getRC().saveIndexEntry(key,number,true);
                    } else {
                        page.getRC().saveIndexEntry(key,number,false);
                    }            
                }
            }   
        }
        protected void collectIdAttributes(PDFPage page,ObjectWithAttributes source) {
			if (source.hasProperty(constants.Prop.ID)) {
				string id = source.get(constants.Prop.ID).getString(source);
				if (id != null && id.Length > 0) {

					LogicalPage lp=page.getLogical();
					if (lp != null) {
						int number=lp.getLogicalPageNumber();
						
						RenderingContext rc=page.getRC();
						// Stays 0 when the logical page's sequence is not a PageSequence.
						long positionInStream=0;
						PageSequence sequence=lp.getPageSequence() as PageSequence;
						if (sequence != null) {
							positionInStream=sequence.getObjectNumber();
						}
						rc.saveId(id, number,positionInStream);
						// Only one placeholder per id is added to a page, so a repeated id on the
						// same page keeps the first position.
						if (!(page.emptyTextObjectExistsForId(id))) {
							TextObject empty=createDummyTextObject(page.getRC());
							// Area coordinates are integers in thousandths, so the float position
							// is scaled down: an area_x of 72000 gives 72.0. setXY keeps the
							// unscaled values.
							empty._placedX=source.area_x/1000.0f;
							empty._placedY=source.area_y/1000.0f;
							empty.setXY(source.area_x,source.area_y);
							empty.setAttributeSource(rc,source);
							page.addEmptyTextObject(id,empty);
						}
					}
				}
			}
		}
		/// <summary>
		/// Builds a size-12 text object in the fallback font with a space value of 1 and no
		/// attribute source. The caller then assigns the real source.
		/// </summary>
		TextObject createDummyTextObject(RenderingContext rc)
		{
			const int space=1;
			TextObject text=new TextObject(12,rc.getFallbackFont(), space);
			text.setAttributeSource(rc,null);
			return text;
		}
	}
}
