
/*
 * Defines the output-side abstractions used while rendering: a Destination receives finished
 * logical pages, and a WriterAdapter receives the individual drawing primitives for one page.
 * Destination.addLogicalPage is a fixed entry point that forwards to the subclass hook, and
 * terminate is an end-of-output hook that does nothing by default. WriterAdapter_PDF implements
 * every primitive by forwarding it to a PDFPage. The exception is deferred lines, which go to the
 * catalog of the rendering context instead. Border and background drawing is delegated to
 * CommonBorderWriterImpl, with the adapter itself passed as the target.
 */
using ibex4.renderer;
using ibex4.collections;

using ibex4.logical;
using ibex4.formattingobjects;

using ibex4.logging;

using ibex4.exceptions;

using ibex4.constants;

using ibex4.utils.helpers;

using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
namespace ibex4.destinations {
	internal abstract class Destination
	{
		/// <summary>
		/// Rendering context supplied at construction; subclasses reach it only through getRC.
		/// </summary>
		private RenderingContext   _rc;
		public abstract void addLogicalPageImpl(LogicalPage page);

		public Destination(RenderingContext rc)
		{
			_rc = rc;
		}

		protected RenderingContext getRC()
		{
			return this._rc;
		}

		/// <summary>
		/// Public entry point for each page; all of the work happens in the subclass implementation
		/// of addLogicalPageImpl.
		/// </summary>
		public void addLogicalPage(LogicalPage page)
		{
			this.addLogicalPageImpl(page);
		}
		
		/// <summary>
		/// Hook for subclasses that need to finish output; the base version does nothing, so
		/// overriding it is optional.
		/// </summary>
		public virtual void terminate()
		{

		}
	}                       

    
    
    internal abstract class WriterAdapter
	{
		protected RenderingContext _rc;
		public abstract PrimitiveDictionary getXObjectDictionary();
		public abstract bool getEmptyTextObjectExistsForId(string id);
		public abstract void addEmptyTextObject(Transform transform, string id, Run textObject, int zindex, bool add_objects);
		/// <summary>
		/// The overloads differ only in the primitive type. The PDF implementation passes the
		/// transform, z-index and add_objects flag through unchanged. Popping a clip takes no
		/// transform.
		/// </summary>
		public abstract void addObject         (Transform transform, ForwardReferenceObject       forward,  int zindex, bool add_objects);
		public abstract void addObject		   (Transform transform, AbstractImageInvocation      forward,  int zindex, bool add_objects);
		public abstract void addObject	       (Transform transform, PDFRect                 forward,  int zindex, bool add_objects);
		public abstract void addObject	       (Transform transform, PDFClippingRectPush          push,     int zindex, bool add_objects);
		public abstract void addObject         (Transform transform, PDFBlockContainerClippingRectPush push,     int zindex, bool add_objects);
		public abstract void addObject         (                     PDFClippingRectPop           pop,      int zindex, bool add_objects);
		public abstract void addObject		   (Transform transform, PDFPath                 pop,      int zindex, bool add_objects);
		public abstract void addObject		   (Transform transform, StraightLine           pop,      int zindex, bool add_objects);
		public abstract void addObject		   (Transform transform, Run                          texto,    int zindex, bool add_objects);
		public abstract void addDeferredLine(PDFDeferredLine line);
		public abstract bool getCreatePhysicalFontObject();

		protected WriterAdapter(RenderingContext rc)
		{
			this._rc = rc;
		}

		public RenderingContext getRC() { return this._rc; }

		/// <summary>
		/// Delegates to CommonBorderWriterImpl and passes this adapter as the target it writes to;
		/// writeBorders below works the same way without the clipping flag.
		/// </summary>
		public void writeBackground(AreaStack stack, TransformationStack tstack, object obj, bool clip_background_images, bool add_objects)
		{
			destinations.pdf.writers.CommonBorderWriterImpl.writeBackground(this, stack, tstack, obj, clip_background_images, add_objects);
		}

		public void writeBorders(AreaStack stack, TransformationStack tstack, object obj, bool add_objects)
		{
			destinations.pdf.writers.CommonBorderWriterImpl.writeBorders(this, stack, tstack, obj, add_objects);
		}
	}

	internal  class WriterAdapter_PDF : WriterAdapter
	{
		private PDFPage  _page;

		public WriterAdapter_PDF(RenderingContext rc, PDFPage page) : base(rc)
		{
			this._page  = page;
		}


		/// <summary>
		/// This member tolerates a null page and reports false in that case; the add methods and
		/// getXObjectDictionary below dereference the page directly, so they require a non-null
		/// page.
		/// </summary>
		public override bool getEmptyTextObjectExistsForId(string id)
		{
			return (this._page != null && this._page.emptyTextObjectExistsForId(id));
		}

		public override void addEmptyTextObject(Transform transform, string id, Run textObject, int zindex, bool add_objects)
		{
			this._page.addEmptyTextObject(transform, id, textObject,zindex, add_objects);
		}

		public override void addObject(Transform transform, ForwardReferenceObject forward, int zindex, bool add_objects)
		{
			this._page.addObject(transform, forward,zindex, add_objects);
		}


		public override void addObject(Transform transform, AbstractImageInvocation invocation, int zindex, bool add_objects)
		{
			this._page.addObject(transform, invocation, zindex, add_objects);
		}

		public override void addObject(Transform transform, PDFRect forward, int zindex, bool add_objects)
		{
			this._page.addObject(transform, forward, zindex, add_objects);
		}

		public override void addObject(Transform transform, PDFClippingRectPush push, int zindex, bool add_objects)
		{
			this._page.addObject(transform, push, zindex, add_objects);

		}

		public override void addObject(Transform transform, PDFBlockContainerClippingRectPush push, int zindex, bool add_objects)
		{
			this._page.addObject(transform, push, zindex, add_objects);

		}

		public override void addObject(PDFClippingRectPop pop, int zindex, bool add_objects)
		{
			this._page.addObject(pop, zindex, add_objects);

		}

		public override void addObject(Transform transform, PDFPath pop, int zindex, bool add_objects)
		{						
			this._page.addObject(transform, pop,  zindex, add_objects);
		}
		public override void addObject(Transform transform, StraightLine pop, int zindex, bool add_objects)
		{						
			this._page.addObject(transform, pop,  zindex, add_objects);
		}
		public override void addObject(Transform transform, Run texto, int zindex, bool add_objects)
		{						
			this._page.addObject(transform, texto,  zindex, add_objects);
		}

		public override PrimitiveDictionary getXObjectDictionary()
		{
			return this._page.getXObjectDictionary();
		}

		/// <summary>
		/// Deferred lines are collected on the document catalog rather than on the page. If the
		/// context or its catalog is null, the line is dropped without any error.
		/// </summary>
		public override void addDeferredLine(PDFDeferredLine line)
		{
			if(this._rc != null)
			{
				Catalog c = this._rc.getCatalog();
				if(c != null)
				{
					c.addDeferredLine(line);
				}
			}
		}
		/// <summary>
		/// Always true for the PDF adapter.
		/// </summary>
		public override bool getCreatePhysicalFontObject()
		{
			return true;
		}
	}
}
