/*
 * Subclasses fill _encode or _functions, then call appendEncode while writing their dictionary
 * entries, to emit either the given Encode array or a default one.
 */
namespace torbera.destinations.pdf.maths.functions;
using xslfo.collections;


internal abstract class EncodingFunction : AbstractFunction
{
	/** <p>Collection of GenericList-objects.</p> */
	protected GenericList _encode;

	/** <p>Collection of Function-objects.</p> */
	protected GenericList _functions;

	/**
	 * <p>Appends an ENCODE row to the GenericHashtable.</p>
	 */
	protected void appendEncode()
	{
		if (_encode != null)
		{
			appendArray(Names.ENCODE, _encode);
		}
		else
		{
			// Without explicit encodes, _functions must be set; each function gets a 0,1 pair, so
			// three functions give [0 1 0 1 0 1].
			int size = _functions.size();
			float[] theEncodes = new float[size * 2];
			int cnt = 0;
			for (int i = 0; i < size; i++)
			{
				theEncodes[cnt++] = 0.0f;
				theEncodes[cnt++] = 1.0f;
			}
			appendArray(Names.ENCODE, theEncodes);
		}
	}
}
