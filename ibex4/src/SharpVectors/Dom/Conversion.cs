/*
 * Casts between the platform XmlNode and INode in either direction, turning a failed cast into a
 * DomException of type WrongDocumentErr.
 */
namespace SharpVectors.Dom
{
	using System;
	using System.Xml;
	
	internal class Conversion
	{
		internal static INode Cast(XmlNode node)
		{
			try
			{
				// A null node casts without error and comes back as null.
				return (INode)node;
			}
			catch (InvalidCastException)		
			{
				throw new Dom.DomException(DomExceptionType.WrongDocumentErr);
			}
		}
	
		internal static XmlNode Cast(INode node)
		{
			try
			{
				return (XmlNode)node;
			}
			catch (InvalidCastException)		
			{
				throw new Dom.DomException(DomExceptionType.WrongDocumentErr);
			}
		}
	}
}
