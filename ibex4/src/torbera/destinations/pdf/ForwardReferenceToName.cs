using xslfo.renderer;
using torbera.interfaces;
using torbera.destinations.pdf.primitives;
using xslfo.logical;

namespace torbera.destinations.pdf
{
	/**
	* Forward reference that should be used to write forward references
	* to a specific named destination.
	*/
	internal class ForwardReferenceToName: IWriteable2 
	{
		string				_name		= null;
		int _x = 0;
		int _y = 0;
		
		/**
		* Creates a new forward references to a specific named desination
		*/
		public ForwardReferenceToName(string name) {
			_name = name;
		}

		public void setX(int mps) {
			_x = mps;
		}

		public void setY(int mps) {
			_y = mps;
		}

		public void writeAsPDF(RenderingContext rc, TextState pts) {
			// This always draws by the constructor name, with no placeholder to override it. The
			// position stays 0,0 unless setX and setY were called first.
			pts.invokeObject(rc, new Name(_name), _x, _y);
		}
		
		/**
		* Returns the name for the named destination that we 
		* want to reference.
		*/
		public string getName() {
			return _name;
		}
		
	}
}
