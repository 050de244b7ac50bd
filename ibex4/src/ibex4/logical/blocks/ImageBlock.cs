using System;
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.logical.blocks {
	/// <summary>
	/// I contain an image, either as a child or child of child.
	/// I also have co-ordinates for positioning.
	/// </summary>
	internal sealed class ImageBlock: Block, ICloneable, ibex4.interfaces.IPDFWritable {
		// Rotation for images
		private ibex4.constants.eReferenceOrientation _rotation;
		private ibex4.utils.ClipRect _clipping;
		private int _scaledWidth;
		private int _scaledHeight;
		private int _rawWidth;
		private int _rawHeight;
		// This contains the image data
		private ibex4.logical.LogicalImage _image;

		public ImageBlock(ibex4.renderer.RenderingContext rc, ibex4.formattingobjects.inline.FOExternalGraphic word) : base(rc) {
			this.z_index = word.z_index;
		}
		public ImageBlock(ibex4.renderer.RenderingContext rc) : base(rc) {}
		/// <summary>
		/// Set the LogicalImage for this object
		/// </summary>
		/// <param name="image">The LogicalImage for this object</param>
		public void setImage(ibex4.logical.LogicalImage image) {
			_image = image;
		}
		/// <summary>
		/// Get the LogicalImage for this object
		/// </summary>
		/// <returns> The LogicalImage for this object</returns>
		public ibex4.logical.LogicalImage getImage() {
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
		public void setRotation(ibex4.constants.eReferenceOrientation ori) {
			_rotation = ori;
		}
		/// <summary>
		/// Getter for the orientation of this object.
		/// </summary>
		public ibex4.constants.eReferenceOrientation getRotation() {
			return _rotation;
		}
		
		public void positionObjectsOnPage(LogicalPage page) {
			// No need to worry about rotation because the writer will only output the raw file.
				
			if (_image != null) {
				int page_x  = x + traits.padding_start;
				int page_y  = y;
				page_y -= _scaledHeight;
					
				x = page_x;
				y = page_y;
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

		public bool willAnyContentFitInWithoutForcingImpl(int mps) {
			// jump out early if possible
			if (_image == null)				// word not loaded fully yet
				return true;
			if (allocation_block_progression_dimension <= mps)	// word has been measured fully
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
			return z_index;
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

		public ibex4.interfaces.IPDFWriter getWriter()
		{
			return new ibex4.destinations.pdf.writers.PDFImageBlockWriter();
		}

		#endregion
	}
}
