/*
 * Dispatches layout objects to their PDF writers. The three collection walkers wrap each
 * attributed object in a push and pop on the area stack around write. write asks the object for
 * its own writer, skips hidden objects and logs anything it cannot write. The class also holds
 * shared writer instances and picks an image invocation writer by image type.
 */
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.imageloaders;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for Writer.</summary>
	internal class WriterFactory
	{
		/// <summary>constructor</summary>
		private WriterFactory()
		{
		}
		/// <summary>
		/// write elements in a collection
		/// </summary>
		public static void writeGenericList(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, GenericList collection, bool add_objects, epass_type pass_type)
		{
			// A null or empty list writes nothing.
			if (GenericList.empty(collection))
			{
				return;
			}
			foreach (object obj in collection)
			{
				// The push before write and the pop after it keep the area stack matched to the
				// object being written, so nested writers see their ancestors.
				if  (obj is ObjectWithAttributes) 
				{
					stack.push((ObjectWithAttributes) obj);
				}

				write(adapter, stack, tstack, obj, add_objects, pass_type);

				if  (obj is ObjectWithAttributes) 
				{
					stack.pop();
				}
			}
		}

		/// <summary>
		/// Same walk as writeGenericList but for any IEnumerable; only null is checked, and an
		/// empty sequence just writes nothing.
		/// </summary>
		public static void writeEnumerable(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, IEnumerable collection, bool add_objects, epass_type pass_type)
		{
			if (collection == null) {
				return;
			}
			foreach (object obj in collection)
			{
				if  (obj is ObjectWithAttributes) 
				{
					stack.push((ObjectWithAttributes) obj);
				}

				write(adapter, stack, tstack, obj, add_objects, pass_type);

				if  (obj is ObjectWithAttributes) 
				{
					stack.pop();
				}
			}
		}


		/// <summary>
		/// Consumes the enumerator from its current position; it is not reset, so a spent
		/// enumerator writes nothing.
		/// </summary>
		public static void writeEnumerator(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, IEnumerator enumerator, bool add_objects, epass_type pass_type)
		{
			if (enumerator == null) {
				return;
			}
			while (enumerator.MoveNext()) {
				object obj = enumerator.Current;
				if  (obj is ObjectWithAttributes) 
				{
					stack.push((ObjectWithAttributes) obj);
				}
				write(adapter, stack, tstack, obj, add_objects, pass_type);
				if  (obj is ObjectWithAttributes) 
				{
					stack.pop();
				}
			}
		}

		/// <summary>
		/// write an object
		/// </summary>
		public static void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object object_to_write, bool add_objects, epass_type pass_type)
		{
			// Null objects are silently skipped, without a warning.
			if (object_to_write == null)
			{
				return;
			}
			if (object_to_write is IPDFWritable)
			{
				IPDFWritable pdfw = (IPDFWritable) object_to_write;
				// The object supplies its own writer; a null writer falls through to the warning
				// below.
				IPDFWriter writer = pdfw.getWriter();
				if (writer != null)
				{
					if (object_to_write is ObjectWithAttributes)
					{
						ObjectWithAttributes owa = (ObjectWithAttributes) object_to_write;
						// Property 222, when present and read as exactly "hidden", suppresses the
						// object and everything its writer would emit. The string comparison is
						// case-sensitive.
						if (owa.getHasProperty(222)) 
						{
							string is_visible = owa.get((short) 222).getString(owa);
							if (is_visible == "hidden") 
							{
								return;
							}
						}
					}
					writer.write(adapter, stack, tstack, object_to_write, add_objects, pass_type);
					return;
				}
			}
			// Reached for objects that are not IPDFWritable or that return no writer.
			Logger.getLogger().warning("no writer found for object of class " + object_to_write.GetType().Name);
		}

		/// <summary>
		/// These single instances are shared by all callers, so the writers they hold must not keep
		/// per-call state.
		/// </summary>
		public static readonly IPDFWriter wordWriter = new PDFFOWordWriter();
		public static readonly IPDFWriter wordBreakWriter = new PDFFOWordBreakWriter();
		public static readonly IPDFWriter inlineStartMarkerWriter = new PDFInlineStartMarkerWriter();
		public static readonly IPDFWriter continuationStartMarkerWriter = new PDFInlineContinuationMarkerWriter();

		/// <summary>
		/// Checks run in order and the first type that matches wins; any other image type returns
		/// null.
		/// </summary>
		public static IPDFImageInvocationWriter getImageInvocationWriter(LogicalImage image)
		{
			if(image is LogicalImageJPEG)
			{
				return new PDFImageInvocationJPEGWriter();
			}
			else
			if(image is LogicalImagePNG)
			{
				return new PDFImageInvocationPNGWriter();
			}
			else
			if(image is LogicalImageGIF)
			{
				return new PDFImageInvocationGIFWriter();
			}
			else
			if(image is VectorImage)
			{
				return new PDFImageInvocationVectorWriter();
			}
			else
			if(image is LogicalImageBMP)
			{
				return new PDFImageInvocationBMPWriter();
			}
			return null;
		}

	}
}
