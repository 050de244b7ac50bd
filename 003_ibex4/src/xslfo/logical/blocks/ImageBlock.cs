using System;
using xslfo.collections;
using torbera.destinations.pdf;
using torbera.destinations.pdf.resources;
using torbera.destinations.pdf.primitives;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;

namespace xslfo.logical.blocks {
	/// <summary>
	/// I contain an image, either as a child or child of child.
	/// I also have co-ordinates for positioning.
	/// </summary>
	internal sealed class ImageBlock: Block, ICloneable, torbera.interfaces.IHasPriority, xslfo.interfaces.IPDFWritable {
		// Rotation for images
		private xslfo.constants.eReferenceOrientation _rotation;
		private xslfo.utils.ClipRect _clipping;
		private int _scaledWidth;
		private int _scaledHeight;
		private int _rawWidth;
		private int _rawHeight;
		// This contains the image data
		private torbera.logical.LogicalImage _image;

		public ImageBlock(xslfo.renderer.RenderingContext rc, xslfo.formattingobjects.FOWordGraphic word) : base(rc) {
			this.area_zOrder = word.area_zOrder;
		}
		public ImageBlock(xslfo.renderer.RenderingContext rc) : base(rc) {}
		/// <summary>
		/// Set the LogicalImage for this object
		/// </summary>
		/// <param name="image">The LogicalImage for this object</param>
		public void setImage(torbera.logical.LogicalImage image) {
			_image = image;
		}
		/// <summary>
		/// Get the LogicalImage for this object
		/// </summary>
		/// <returns> The LogicalImage for this object</returns>
		public torbera.logical.LogicalImage getImage() {
			return _image;
		}
		public int getScaledWidth() {
			return _scaledWidth;
		}
		public int getScaledHeight() {
			return _scaledHeight;
		}
			
		/// <summary>
		/// Set the rotation for this object
		/// </summary>
		/// <param name="ori">The orientation for this object.</param>
		public void setRotation(xslfo.constants.eReferenceOrientation ori) {
			_rotation = ori;
		}
		/// <summary>
		/// Getter for the orientation of this object.
		/// </summary>
		public xslfo.constants.eReferenceOrientation getRotation() {
			return _rotation;
		}
		
		public override void positionObjectsOnPage(LogicalPage page) {
			// No need to worry about rotation because the writer will only output the raw file.
				
			if (_image != null) {
				int page_x  = area_x + traits.padding_start;
				int page_y  = area_y;
				page_y -= _scaledHeight;
					
				area_x = page_x;
				area_y = page_y;
			}
		}
		
		/// <summary>
		/// Get a `shallow copy' of this Block. This method should only be invoked
		/// on Words atm, since it trashes Inlines.
		/// </summary>
		/// <returns>A shallow copy of this block</returns>
		public Block getCopyWithSameSourceAndAttributes() {
			ImageBlock cwswaoipa = (ImageBlock)Clone();	// clone _everything_
			return cwswaoipa;
		}
		
		public override object Clone() {
			return base.Clone();
		}

		public override bool willAnyContentFitInWithoutForcingImpl(int mps) {
			// jump out early if possible
			if (_image == null)				// word not loaded fully yet
				return true;
			if (area_blockProgressionDimension <= mps)	// word has been measured fully
				return true;
			return false;
		}
		public ImageBlock setScaledWidth(int scaled) {
			_scaledWidth = scaled;
			return this;
		}
		public ImageBlock setScaledHeight(int scaled) {
			_scaledHeight = scaled;
			return this;
		}
		public ImageBlock setRawWidth(int scaled) {
			_rawWidth = scaled;
			return this;
		}
		public ImageBlock setRawHeight(int scaled) {
			_rawHeight = scaled;
			return this;
		}
		public ClipRect getClippingArea() {
			return _clipping;
		}
		public void setClippingArea(ClipRect prop) {
			_clipping = prop;
		}
		
		#region IHasPriority Members

		public int getPriority() {
			return area_zOrder;
		}

		#endregion
		public float getRawToScaledRatioWidth() {
			if (_rawWidth == 0) {
				return 1.0f;
			}
			return (float)_scaledWidth/(float)_rawWidth;
		}
		public float getRawToScaledRatioHeight() {
			if (_rawHeight == 0) {
				return 1.0f;
			}
			return (float)_scaledHeight/(float)_rawHeight;
		}

		#region IPDFWritable Members

		public xslfo.interfaces.IPDFWriter getWriter()
		{
			return new xslfo.destinations.pdf.writers.PDFImageBlockWriter();
		}

		#endregion
	}
}
