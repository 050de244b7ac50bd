using System;
using xslfo.properties.validation;
using xslfo.renderer;
using xslfo.utils;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.utils.helpers;
using xslfo.xml.expressions;
using xslfo.xml;
using xslfo.collections;
using xslfo.rendertree;
using xslfo.properties;



namespace xslfo.debug
{
	internal class StopWatch : IDisposable
	{
		private String   _desc;
		private DateTime _start = DateTime.Now;
		
		public  StopWatch(String desc)
		{
			_desc = desc;
		}
		
		/// <summary>
		/// Dispose does nothing, so _start and _desc are never read.
		/// </summary>
		public void Dispose()
		{
		}
	}
	
	internal class CountableNode
	{
	}
}
