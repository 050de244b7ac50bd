/*
 * Collects the markers seen for one table fragment, tagged with its page number and grouped by
 * marker class name. Each class name maps to a GenericList of MarkerInfo, kept in the order
 * addMarker was called. The map is created on the first add, so a fragment with no markers holds
 * null.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logging;

namespace ibex4.renderer
{
	internal class TableFragment
	{
		public int page_no;
		private GenericMap _markers = null;
		
		public void addMarker(string class_name, FOMarker marker, bool is_first, bool is_last)
		{
			if (_markers == null)
			{
				_markers = new GenericMap();
			}
			// A class name not yet seen gets a new, empty list, which is stored before the marker
			// is appended.
			GenericList markersWithSameName = (GenericList)_markers.getObject(class_name);
			if (markersWithSameName == null)
			{
				markersWithSameName = new GenericList();
				_markers.setObject(class_name,markersWithSameName);
			}
			MarkerInfo newMarker = new MarkerInfo(marker,is_first,is_last);
			
			markersWithSameName.push_back(newMarker);
		
		}

		public GenericList getMarkersForClassName(string class_name)
		{
			// Returns null when nothing has been added, and also when the class name has no list.
			if (GenericMap.empty(_markers))
			{
				return null;
			}
			return (GenericList)_markers.getObject(class_name);
			
		}
		public bool empty()
		{
			return (_markers == null || _markers.empty());
		}
		public void dump()
		{
			Logger.getLogger().info("dump of TableFragment for page "+page_no);
			if (!empty())
			{
				foreach (System.Collections.DictionaryEntry currentOne in _markers)
				{
					Logger.getLogger().info("marker class name "+(string)currentOne.Key);
					GenericList mlist = (GenericList)currentOne.Value;
					for (int j=0;j<mlist.size();j++)
					{
						MarkerInfo info = (MarkerInfo)mlist.getAt(j);
						Logger.getLogger().info("info->marker->ono ="+info.marker.getObjectNumber());
					}
				}
			}
		}
	}
}
