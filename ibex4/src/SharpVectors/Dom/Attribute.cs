/*
 * Makes an XML attribute node able to take part in DOM events. The events interfaces are
 * implemented explicitly, so callers reach them only through an IEventTarget or
 * IEventTargetSupport reference. Each of those members hands its arguments and result straight to
 * one EventTarget held by the attribute, so listener lists and dispatch logic live in that object
 * and not in the attribute.
 */
namespace SharpVectors.Dom
{
	using System;
	using System.Xml;
	using SharpVectors.Dom.Events;

    [CLSCompliant(false)]
	public class Attribute : XmlAttribute, IAttribute, INode, IEventTargetSupport, IEventTarget
	{
		/// <summary>
		/// Created once per attribute and never replaced, so every listener added through any
		/// interface member lands in the same store.
		/// </summary>
		private EventTarget eventTarget;
		#region Constructors
		
		public Attribute(string prefix
			, string localName
			, string namespaceUri
			, Document document
			) : base(prefix, localName,namespaceUri, document)
		{
			// The EventTarget is given this attribute, so events it dispatches or fires are tied
			// to this node.
			this.eventTarget = new EventTarget(this);
		}
		
		#endregion

		#region Methods

		void IEventTarget.AddEventListener(string type, EventListener listener, bool useCapture)
		{
			this.eventTarget.AddEventListener(type, listener, useCapture);		
		}
		void IEventTarget.RemoveEventListener(string type, EventListener listener, bool useCapture)
		{
			this.eventTarget.RemoveEventListener(type, listener, useCapture);		
		}
		bool IEventTarget.DispatchEvent(IEvent evtToDispatch)
		{
			return this.eventTarget.DispatchEvent(evtToDispatch);
		}
		
		void IEventTarget.AddEventListenerNs(string namespaceUri, string type, EventListener listener, bool useCapture, object eventGroup)
		{
			this.eventTarget.AddEventListenerNs(namespaceUri, type, listener, useCapture, eventGroup);
		}

		void IEventTarget.RemoveEventListenerNs(string namespaceUri, string type, EventListener listener, bool useCapture)
		{
			this.eventTarget.RemoveEventListenerNs(namespaceUri, type, listener, useCapture);
		}

		bool IEventTarget.WillTriggerNs(string namespaceUri, string type)
		{
			return this.eventTarget.WillTriggerNs(namespaceUri, type);
		}

		bool IEventTarget.HasEventListenerNs(string namespaceUri, string type)
		{
			return this.eventTarget.HasEventListenerNs(namespaceUri, type);
		}
		
		/// <summary>
		/// Fires through the same EventTarget that holds the listeners added above.
		/// </summary>
		void IEventTargetSupport.FireEvent(IEvent eventToFire)
		{
			this.eventTarget.FireEvent(eventToFire);
		}
		
		#endregion
    }
}
