/*
 * Base for PDF annotation dictionaries. Each one starts with its Type entry set to the annotation
 * name and keeps a link to the attribute-bearing object it came from. It also gathers placement
 * records, and subclasses turn all of this into PDF objects in makePDFObjects.
 */
using xslfo.collections;
using xslfo.logical;
using xslfo.renderer;
using torbera.destinations.pdf.primitives;
using torbera.interfaces;

namespace torbera.destinations.pdf
{
	abstract class Annotation : PDFDictionary, IHasSource
	{
		/// <summary>
		/// Stays null until the first addPlacementRecord, so getTextObjects returns null before
		/// then and callers must check for it.
		/// </summary>
		private GenericList _placementRecords;
		private ObjectWithAttributes _source;

		public abstract void makePDFObjects (RenderingContext rc, GenericList objs);

		public void setAttributeSource (ObjectWithAttributes other)
		{
			_source = other;
		}

		public ObjectWithAttributes getSource ()
		{
			return _source;
		}

		public Annotation (int _number) : base (_number)
		{
			addEntry (Names.TYPE, (Primitive)Names.ANNOT);
		}

		public void addPlacementRecord (PlacementRecord topr)
		{
			if (_placementRecords == null) {
				_placementRecords = new GenericList ();
			}
			_placementRecords.Add (topr);
		}

		protected GenericList getTextObjects ()
		{
			return _placementRecords;
		}

		public void disconnectSourceWordsFromParentPages ()
		{
			if (_placementRecords != null) {
				for (int i = 0; i < _placementRecords.Count; i++) {

					((PlacementRecord)_placementRecords [i]).disconnectSourceWordsFromParentPages ();
				}
			}
		}
	}
}
