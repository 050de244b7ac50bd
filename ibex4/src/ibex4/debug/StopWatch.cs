/*
 * Records a description and the construction time, and implements IDisposable so an instance can
 * bracket a using block; CountableNode declares no members.
 */
using System;
using ibex4.renderer;
using ibex4.utils;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.collections;
using ibex4.properties;



namespace ibex4.debug
{
	internal class StopWatch : IDisposable
	{
		private String   _desc;
		private DateTime _start = DateTime.Now;
		
		public  StopWatch(String desc)
		{
			_desc = desc;
		}
		
		public void Dispose()
		{
		}
	}
	
	internal class CountableNode
	{
	}
}
