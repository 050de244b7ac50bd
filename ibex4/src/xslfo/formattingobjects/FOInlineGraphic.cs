/*
 * An inline graphic that holds a logical image and produces an image word for it on the current
 * page. It reports itself as a reference area.
 */
using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;



namespace xslfo.formattingobjects
{
	internal class FOInlineGraphic:FOInlineWhichDoesNotContainCharacterData,IWordFactory_WordHasNoText
	{
		private torbera.logical.LogicalImage _image;

		
		public FOInlineGraphic(RenderingContext rc):base(rc)
		{}

		public void setImage(torbera.logical.LogicalImage im)
		{
			_image = im;
		}

		public override bool isReferenceArea()
		{
			return true;
		}
		
		public FOWord make(float fontSize,RenderingContext rc)
		{
			FOWordGraphic wd = new FOWordGraphic(rc,fontSize,_image,rc.getCurrentPage());
			return wd;
		}

		public void setMask(torbera.logical.ImageMaskRGB mask)
		{
			
			// With no image set, the mask is dropped and only a warning is logged, so setImage
			// must come first.
			if(_image!=null)
				_image.setMask(mask);
			else
				torbera.logging.Logger.getLogger().warning("failed to set mask, image is null");

		}
	}
}
