/*
 * Dictionaries of type ExtGState for PDF graphics state. The named variant gets a resource name
 * built from its sequence number, such as gstate3, and the alpha variant adds one opacity entry.
 */
using xslfo.renderer;
using xslfo.collections;

using torbera.interfaces;


namespace torbera.destinations.pdf
{
	/// <summary>
	/// Summary description for ExtendedGraphicsState.
	/// </summary>
	internal class ExtendedGraphicsState : PDFDictionary
	{

		public virtual void makePDFObjects( RenderingContext rc, GenericList objs )
		{
			// Here Type is added at output time, whereas NamedGState adds it in its constructor.
			addEntry( Names.TYPE, Names.EXTGSTATE );
			objs.Add( new RenderedObject(rc,this) );
		}


	}
	
	
	

	internal class NamedGState : PDFDictionary, ANamedPDFObject
	{
		
		protected string _name;
		
		public NamedGState( int sequenceForName)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("gstate");
			sb.Append(sequenceForName);
			this._name = sb.ToString();
			
			addEntry( Names.TYPE, Names.EXTGSTATE );
		}

		public string getName()
		{
			return _name;
		}
	


	}
	
	
	internal class  GStateForSettingAlpha : NamedGState
	{

		private int _alpha;
		
		public GStateForSettingAlpha(int sequenceForName, int alpha, bool stroking) : base(sequenceForName)
		{
			// Alpha runs from 0 to 255 and is scaled to 0..1, so 255 gives 1.0 and 128 gives about
			// 0.502; CA applies to stroking and ca to non-stroking operations.
			this._alpha = alpha;
			if ( stroking == true ) {
				addEntry( Names.CA, new torbera.destinations.pdf.primitives.PrimitiveFloat(_alpha / 255f));// CA is set
			} else {
				addEntry( Names.ca, new torbera.destinations.pdf.primitives.PrimitiveFloat(_alpha / 255f));  // ca is set, caps of course make all the difference
			}

		}

		public virtual void makePDFObjects( RenderingContext rc, GenericList objs )
		{
			objs.Add( new RenderedObject(rc,this) );
		}

	}


}
