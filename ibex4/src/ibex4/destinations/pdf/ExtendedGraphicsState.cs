using System.Text;
using ibex4.collections;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Anonymous extended graphics state.  A future implementation of ibex may
    /// support extended graphics state.  This class would then be replaced by
    /// the named implementation.  Maybe.
    /// </summary>
    internal class ExtendedGraphicsState : PDFDictionary
    {
        /// <summary>
        /// The Type entry is added only when objects are rendered, so the dictionary has no Type
        /// before that.
        /// </summary>
        public virtual void makePDFObjects(RenderingContext rc, GenericList objs)
        {
            addEntry(Names.TYPE,Names.EXTGSTATE);
            objs.push_back(new RenderedObject(rc,this));
        }
    }

    internal class NamedExtendedGraphicsState: PDFDictionary,ANamedPDFObject
    {
        protected string _name;

        /// <summary>
        /// Likely to be deprecated: better to have named extgstate instance
        /// </summary>
        public NamedExtendedGraphicsState(int sequenceForName)
        {
            // The name is "gstate" followed by the sequence number, so different sequences give
            // different resource names.
            StringBuilder sb=new StringBuilder("gstate");
            sb.Append(sequenceForName);
            _name=sb.ToString();
            addEntry(Names.TYPE,Names.EXTGSTATE);

        }

        public string getNamedPDFObjectName()
        {
            return _name;
        }
    }

    internal class GStateForSettingAlpha : NamedExtendedGraphicsState
    {
        private int _alpha;

	    /// <summary>
	    /// Alpha is expected to run from 0 to 255 and is scaled to 0–1. For example, 128 gives
	    /// about 0.502. CA sets stroking opacity and ca sets non-stroking opacity.
	    /// </summary>
	    public GStateForSettingAlpha(int sequenceForName,int alpha,bool stroking) :base(sequenceForName)
        {
            _alpha=alpha;

            if(stroking)
            {
                addEntry(Names.CA,new PrimitiveFloat(_alpha/255f));
            }
            else
            {
                addEntry(Names.ca,new PrimitiveFloat(_alpha/255f));
            }
		
        }

        public virtual void makePDFObjects(RenderingContext rc, GenericList objs)
        {
            objs.push_back(new RenderedObject(rc,this));
        }
    }
}
