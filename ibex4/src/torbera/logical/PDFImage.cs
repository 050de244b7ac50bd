using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;

namespace torbera.logical {
	/// <summary>
	/// Size is kept both in pixels and in Mps. The pixel setters derive Mps at 1000 per pixel.
	/// </summary>
	internal class PDFImage {
		private int	widthMps;
		private int	heightMps;
		private int	widthPixels;
		private int	heightPixels;
		private int	bitsPerComponent;
		private int    colorSpace;
		private string	name;
		private string fileName;
		public	PDFDictionary specificDictionary = new PDFDictionary();
		
		private torbera.destinations.pdf.primitives.Name	pdfName;
		private torbera.destinations.pdf.primitives.Name	colorSpaceName;

		private byte[] data;
		private torbera.destinations.pdf.primitives.Name filter;
		public	PDFImage() {
		}
		/// <summary>
		/// Setter for ColorSpace in the LogicalImage.
		/// </summary>
		/// <param name="n">The color space Name.</param>
		public void setColorSpaceName(torbera.destinations.pdf.primitives.Name n) {
			colorSpaceName = n;
		}
		/// <summary>
		/// Getter for colorspace.
		/// </summary>
		public Name getColorSpaceName() {
			return colorSpaceName;
		}
		/// <summary>
		/// Set the PDF image data.
		/// </summary>
		/// <param name="d">The byte array representing the pdf image, suitable for
		/// output to a file</param>
		public void setData(byte[] d) {
			// Stores the caller's array without copying, so later changes by the caller show
			// through.
			data = d;
		}
		/// <summary>
		/// Set the name of this objecy
		/// </summary>
		/// <param name="s">The name for this object</param>
		public void setName(string s) {
			name = s;
			// pdfName is derived only here, so getPDFName returns null until setName is called.
			pdfName = new Name(name);
		}

		public void setFileName(string s) {
			fileName = s;
		}
		
		/// <summary>
		/// Get the char string version of the name of this object
		/// </summary>
		/// <returns>The Node name</returns>
		public string getName() {
			return name;
		}
		/// <summary>
		/// Get the image width
		/// </summary>
		public int getWidthMps() {
			return widthMps;
		}
		/// <summary>
		/// Get the image height
		/// </summary>
		public int getHeightMps() {
			return heightMps;
		}
		/// <summary>
		/// Getter for the image bits per component.
		/// Usually 8, sometimes 1, rarely 2 or 4
		/// </summary>
		public int getBitsPerComponent() {
			return bitsPerComponent;
		}
			
		/// <summary>
		/// Set image height.
		/// </summary>
		/// <param name="h">Image height.</param>
		public void setHeightPixels(int h) {
			heightPixels = h;
			// 300 pixels becomes 300000 Mps. The product overflows int above 2147483 pixels.
			setHeightMps(h*1000);
		}
			
		/// <summary>
		/// Set image width.
		/// </summary>
		/// <param name="w">Image width.</param>
		public void setWidthPixels(int w) {
			widthPixels = w;
			setWidthMps(w*1000);
		}
			
		/// <summary>
		/// Does not update heightPixels. A later setHeightPixels call overwrites this value.
		/// </summary>
		public void setHeightMps(int h) {
			heightMps = h;
		}
			
		/// <summary>
		/// Set image width.
		/// </summary>
		/// <param name="w">Image width.</param>
		public void setWidthMps(int w) {
			// Does not update widthPixels. A later setWidthPixels call overwrites this value.
			widthMps = w;
		}
			
		/// <summary>
		/// Getter for the image height.
		/// </summary>
		public int getHeightPixels() {
			return heightPixels;
		}
		/// <summary>
		/// Getter for the image width.
		/// </summary>
		public int getWidthPixels() {
			return widthPixels;
		}
			
		/// <summary>
		/// Retrieve the byte array containing the raw image data.
		/// This returns the actual array, NOT a copy.
		/// </summary>
		public byte[] getData() {
			return data;
		}
			
		/// <summary>
		/// This is needed when building the final image dictionary.
		/// </summary>
		/// <param name="f">LogicalImage filter</param>
		public void setFilter(Name f) {
			filter = f;
		}
			
		public Name getFilter() {
			return filter;
		}
			
		/// <summary>
		/// Setter for the colorspace.
		/// </summary>
		/// <param name="i">Colorspace.</param>
		public void setColorSpace(int i) {
			colorSpace = i;
		}
			
		public int getColorSpace() {
			return colorSpace;
		}
			
		/// <summary>
		/// Set the bits per sample.
		/// </summary>
		/// <param name="n">Bits per sample for this image.</param>
		public void setBitsPerSample(int n) {
			// Stores into bitsPerComponent, which getBitsPerComponent returns.
			bitsPerComponent = n;
		}
		public Name getPDFName() {
			return pdfName;
		}
	}
}
