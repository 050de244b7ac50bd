/*
 * Chooses the encryptor for a document: when the rendering context's 40-bit flag is set, the
 * revision 2 encryptor is used, otherwise revision 3.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
namespace ibex4.destinations.pdf
{
	internal abstract class StandardSecurityHandlerFactory
	{
		public static EncryptorBase getHandler(RenderingContext rc, DocumentBase doc)
		{
			if (rc.getUsing40BitEncryptor())
			{
				return new EncryptorRevision2(doc);
			}
			return new EncryptorRevision3(doc);
		}
		
		/// <summary>
		/// Makes the same choice as the two-argument overload, but also passes the attributes map
		/// to the encryptor's constructor.
		/// </summary>
		public static EncryptorBase getHandler(RenderingContext rc, DocumentBase doc, GenericMap attributes)
		{
			if (rc.getUsing40BitEncryptor())
			{
				return new EncryptorRevision2(doc, attributes);
			}
			return new EncryptorRevision3(doc, attributes);
		}
	}
}
