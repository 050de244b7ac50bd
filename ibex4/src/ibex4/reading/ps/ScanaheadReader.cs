using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.renderer;

namespace ibex4.reading.ps
{
	/// <summary>
	/// Reads ahead from the element the given iterator is on, without building anything, to find
	/// out whether that element (a table) holds a retrieve-table-marker. Reading stops at the end
	/// of the element, at the first retrieve-table-marker, or when the requested number of element
	/// starts has been read.
	/// </summary>
	internal class ScanaheadReader
	{
		private IFIterator _itr;
		private bool _found_a_retrieve_table_marker = false;

		public ScanaheadReader(RenderingContext rc, IFIterator current)
		{
			_itr = new ScanAheadIterator(rc.getIntermediateFormat(), current);
		}

		/// <summary>
		/// Returns the number of element starts read.
		/// </summary>
		public int advance(RenderingContext rc, int desiredElements)
		{
			int count = 0;
			int depth = 0;
			while (count < desiredElements && _itr.read())
			{
				switch (_itr.getType())
				{
					case node_type.start_element:
						count++;
						depth++;
						if ("retrieve-table-marker".Equals(_itr.getName()))
						{
							_found_a_retrieve_table_marker = true;
							return count;
						}
						break;
					case node_type.end_element:
						depth--;
						// Back at depth 0 the element the scan started on has ended.
						if (depth == 0)
						{
							return count;
						}
						break;
				}
			}
			return count;
		}

		public bool getFoundARetrieveTableMarker()
		{
			return _found_a_retrieve_table_marker;
		}

		public void close()
		{
			_itr.close();
		}
	}
}
