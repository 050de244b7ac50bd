/*
 * Reads a flow or static content that is split over a sequence of intermediate-format headers held
 * by the parent routing. Only one reader is open at a time. When a header's content runs out
 * before the page has read enough nodes, reading moves on to the next header in the same call. The
 * flow object returned by each reader's initialise is passed to the next one, so a single flow
 * carries across headers. Once every header is used up, the reader is marked completed and later
 * calls read nothing.
 */
using ibex4.formattingobjects;
using ibex4.fonts;
using ibex4.logging;
using ibex4.renderer;
using ibex4.creation;
using ibex4.logical;
using ibex4.intermediateformat;


namespace ibex4.reading.ps
{
	class MultiFlowReader
	{
		bool _forStaticContent=false;
		FlowReader _reader=null;
		FlowRouting _parentFlowRouting;
		/// <summary>
		/// Position in the parent's header list of the header the current reader is using.
		/// </summary>
		int _indexInHeaderList=0;
		AbstractFlowOrStaticContent _flow;
		bool _completed=false;
		
		public MultiFlowReader(FlowRouting parent, bool forStaticContent)
		{
			_parentFlowRouting=parent;
			_forStaticContent=forStaticContent;
		}
		
		public void close()
		{
			if ( _reader!=null )
			{
				_reader.close();
			}
		}

		public bool getCompleted()
		{
			return _completed;
		}

		/// <summary>
		/// Returns the number of nodes read in this call, summed over every header it passes
		/// through.
		/// </summary>
		public int advance(RenderingContext rc,
								int nodesToRead,
								ObjectWithAttributes[] stackbase)
		{
			// The first call opens a reader on the current header. If there are no headers, or the
			// index is past the end, the reader is marked completed and 0 is returned.
			if ( _reader==null )
			{
				if ( _parentFlowRouting.flowHeaders==null )
				{
					_completed=true;
					return 0;
				}
				if ( _parentFlowRouting.flowHeaders.size()<=_indexInHeaderList )
				{
					_completed=true;
					return 0;
				}
				
				IntermediateFormatHeader header=(IntermediateFormatHeader) _parentFlowRouting.flowHeaders.getAt(_indexInHeaderList);
				if ( _forStaticContent )
				{
					_reader=new StaticContentReader(rc, header);
				}
				else
				{
					_reader=new FlowReader(rc, header);
				}
				_reader.initialiseStacks(stackbase);
				_flow=_reader.initialise(_flow);
			}
			else
			{
				// Later calls keep the open reader and only adjust its stacks for the new page.
				_reader.updateStackForNewPage(stackbase);
			}

			int nodesread=0;
			while ( !_completed && !_reader.getHaveReadEnough(nodesToRead, nodesread) )
			{
				// This is the number still wanted. For example, with nodesToRead 100 and 40
				// already read, the reader is asked for 60.
				int nr_nodesHasToBeRead=nodesToRead-nodesread;
				/* If the area that might have to be re-made is bigger than
				 * the allowed threshold, just stop advancing. We've
				 * read all the nodes on this page
				 */
				rc.setInAdvanceCall(true);
				int ret=_reader.advance(rc, nr_nodesHasToBeRead);
				rc.setInAdvanceCall(false);

				nodesread+=ret;

				// If the reader stopped because it had read enough, this page is finished.
				// Otherwise its header is exhausted and the next one is opened.
				if ( _reader.getHaveReadEnough(nr_nodesHasToBeRead, ret) )
				{
					break;
				}

				_indexInHeaderList++;
				if ( _parentFlowRouting.flowHeaders.size() <= _indexInHeaderList )
				{
					_completed=true;
				}
				else
				{
					IntermediateFormatHeader header=(IntermediateFormatHeader) _parentFlowRouting.flowHeaders.getAt(_indexInHeaderList);
					if ( _forStaticContent )
					{
						_reader=new StaticContentReader(rc, header);
					}
					else
					{
						_reader=new FlowReader(rc, header);
					}
					_reader.initialiseStacks(stackbase);
					// The new reader gets fresh stacks from the same stack base and continues the
					// existing flow object.
					_flow=_reader.initialise(_flow);
				}
			}
			return nodesread;
		}

		public FlowReader getReader()
		{
			return _reader;
		}

		public AbstractFlowOrStaticContent getFlow()
		{
			return _flow;
		}

		public int getElementStartsRead()
		{
			if ( _reader==null )
			{
				return 0;
			}
			return _reader.getElementStartsRead();
		}

		public void resetElementsStartsReadCount()
		{
			if ( _reader!=null )
			{
				_reader.resetElementsStartsReadCount();
			}
		}
	}
}
