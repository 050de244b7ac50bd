/*
 * Hands out sequential numbers starting at 1, one per getNext call.
 */
namespace torbera.destinations.pdf {
	internal class ObjectNumberer {
		private int number=1;
		
		public int getNext() {
			return number++;
		}
	}
}
