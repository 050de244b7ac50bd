using System;
using System.Collections;
using System.Text;
using ibex4.collections;
using ibex4.creation;
using ibex4.formatters;
using ibex4.interfaces;

using ibex4.logical;
using ibex4.regions;
using ibex4.visitors;
using ibex4.reading;
using ibex4.reading.root;
using ibex4.reading.masterset;
using ibex4.reading.declarations;
using ibex4.reading.pdfa;
using ibex4.reading.pdfx;
using ibex4.reading.properties;
using ibex4.reading.attach;
using ibex4.reading.viewerpreferences;
using ibex4.reading.ps;
using ibex4.reading.bookmarks;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.layout;
using ibex4.xml;
using ibex4.utils.helpers;
using ibex4.logging;
using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects.flowmaps;
namespace ibex4.creation
{
	internal class PDFCreator
	{
		public const string DEFAULT_FLOW_MAP_NAME = "implied";

		private int m_sequential_empty_pages = 0;

		private int _elements_read_total = 0;

		public int pages_generated = 0;

		private float _pages_generated_at_last_progress_report_percentage = 0f;
		private int _pages_generated_at_last_progress_report;

		/// <summary>
		/// Readers run in a fixed order: root and master set first, so the flow maps exist; then
		/// declarations, PDF/X, PDF/A and JavaScript; then security, properties, attachments and
		/// viewer preferences. The colour profile decision comes before any page is laid out, and
		/// the bookmark tree is read only after every page sequence has been output.
		/// </summary>
		public void createDocument(RenderingContext rc)
		{
			XMLEventReader[] root_readers = new XMLEventReader[2];
			root_readers[0] = new RootReader();
			root_readers[1] = new MasterSetReader();

			foreach(XMLEventReader reader in root_readers)
			{
				reader.create(rc);
			}

			// The implied flow map has to exist before any page sequence asks for one without
			// naming a flow-map-reference.
			createDefaultFlowMapIfRequired(rc);

			XMLEventReader[] post_reading_object_tree_ready_readers = new XMLEventReader[4];
			post_reading_object_tree_ready_readers[0] = new DeclarationsAndColourProfileReader();
			post_reading_object_tree_ready_readers[1] = new PDFXReader();
			post_reading_object_tree_ready_readers[2] = new PDFAReader();
			post_reading_object_tree_ready_readers[3] = new JavascriptReader();
            
			foreach(XMLEventReader reader in post_reading_object_tree_ready_readers)
			{
				reader.create(rc);
			}



			XMLEventReader[] after_markup_generation_readers = new XMLEventReader[4];
			after_markup_generation_readers[0] = new SecurityReader();
			after_markup_generation_readers[1] = new PropertiesReader();
			after_markup_generation_readers[2] = new AttachmentsReader();
			after_markup_generation_readers[3] = new ViewerPreferencesReader();
            
			foreach(XMLEventReader reader in after_markup_generation_readers)
			{
				reader.create(rc);
			}




			Catalog catalog = rc.getCatalog();
			// PDF/X output does not use the default profile. PDF/A and plain PDF both set up the
			// default ICC colour space on the catalog.
			if (rc.getCreatingPDFXFile())
			{
				rc.setUsingDefaultColorProfile(false);
			}
			else
				if(rc.getCreatingPDFAFile())
				{
					// PDF-A files no longer support device-dependent colour spaces
					if (catalog != null)
					{
						catalog.setupDefaultICCColorSpace(rc);
					}
					rc.setUsingDefaultColorProfile(true);
				}
				else // creating a plain PDF file
				{
					if (catalog != null)
					{
						catalog.setupDefaultICCColorSpace(rc);
					}
					rc.setUsingDefaultColorProfile(true);
				}

			if (catalog != null)
			{
				catalog.generateEmbeddedFiles();
			}

			PageSequenceOrPageSequenceWrapperIterator iter_all = rc.getIntermediateFormat().getPageSequenceIterator();

			while ((iter_all != null) && iter_all.read())
			{
				IntermediateFormatHeader psheader = iter_all.getHeader();
				outputPageSequenceOrPageSequenceWrapper(rc, psheader);
			}  // while more page sequences
            
			XMLEventReader[] finished_readers = new XMLEventReader[1];
			finished_readers[0] = new BookmarkTreeReader();
            
			foreach(XMLEventReader reader in finished_readers)
			{
				reader.create(rc);
			}

		}  // document start




		/// <summary>
		/// Recurses through nested wrappers, so page sequences are output in document order at any
		/// depth. A null header is ignored.
		/// </summary>
		private void outputPageSequenceOrPageSequenceWrapper(RenderingContext rc, IntermediateFormatHeader header)
		{
			if (header == null)
			{
				return ;
			}
			if (header.type == header_type.page_sequence)
			{
				outputOnePageSequence(rc, header);
			}
			else
				if (header.type == header_type.page_sequence_wrapper)
				{
					PageSequenceOrPageSequenceWrapperIterator iter = header.getPageSequenceIterator();
					while((iter != null) && iter.read())
					{
						outputPageSequenceOrPageSequenceWrapper(rc, iter.getHeader());
					}
				}

		}

		/// <summary>
		/// Builds the implied flow map. Each standard region name is mapped to itself, and then
		/// every other flow or static-content name in the document is mapped to a region of the
		/// same name. The map tracks names already added, so each name gets only one assignment.
		/// </summary>
		private void createDefaultFlowMapIfRequired(RenderingContext rc)
		{
			FOLayoutMasterSet flms = rc.getLayoutMasterSet();
			ibex4.collections.GenericMap flow_maps = flms.getFlowMaps();

			FOFlowMap all = new FOFlowMap(rc);
			all.setProperty(Ids.FLOW_MAP_NAME, DEFAULT_FLOW_MAP_NAME);
			ibex4.collections.GenericMap ht = new GenericMap();
			{
				for (int i = 0; i < FlowMapRegionNames.names.Length; i++)
				{
					FOFlowAssignment fa = createOneFlowmapAssignment(rc, FlowMapRegionNames.names[i], FlowMapRegionNames.names[i]);
					all.push_back(fa);
					ht.setStringString(FlowMapRegionNames.names[i], FlowMapRegionNames.names[i]);
				}

				IntermediateFormat ff = rc.getIntermediateFormat();
				GenericList headers = ff.getAllFlowAndStaticContentHeaders();
				foreach(IntermediateFormatHeader ifh in headers)
				{
					if (!ht.ContainsKey(ifh.flowName))
					{
						FOFlowAssignment fa = createOneFlowmapAssignment(rc, ifh.flowName, ifh.flowName);
						all.push_back(fa);
						ht.setStringString(ifh.flowName, ifh.flowName);
					}
				}
			}
			flms.addFlowMap(all);

		}

		private FOFlowAssignment createOneFlowmapAssignment(RenderingContext rc, string flow_name, string region_name)
		{
			FOFlowAssignment ass = new FOFlowAssignment(rc);
			FOFlowSourceList sources = new FOFlowSourceList(rc);
			FOFlowTargetList targets = new FOFlowTargetList(rc);
			ass.setSource(sources);
			ass.setTarget(targets);
			FOFlowNameSpecifier s = new FOFlowNameSpecifier(rc);
			s.setProperty(Ids.FLOW_NAME_REFERENCE, flow_name);

			sources.push_back(s);

			FORegionNameSpecifier t = new FORegionNameSpecifier(rc);
			t.setProperty(Ids.REGION_NAME_REFERENCE, region_name);

			targets.push_back(t);

			return ass;
		}

		private bool getFlowMapReferenceWasUsed(IntermediateFormatHeader psheader)
		{
			if (psheader.flowMapReference == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A null reference falls back to the implied map. An unknown name returns null from the
		/// lookup, which the caller has to check for.
		/// </summary>
		private FOFlowMap getFlowMapForPageSequenceHeader(RenderingContext rc, IntermediateFormatHeader psheader)
		{
			string flow_map_name = psheader.flowMapReference;

			if (flow_map_name == null)
			{
				flow_map_name = DEFAULT_FLOW_MAP_NAME;
			}

			FOLayoutMasterSet flms = rc.getLayoutMasterSet();

			ibex4.collections.GenericMap flow_maps = flms.getFlowMaps();

			if (flow_maps == null)
			{
				throw new Exception("Cannot find flow map for flow-map-reference=\"" + flow_map_name + "\" (no flow maps)");
			}

			FOFlowMap flow = (FOFlowMap) flow_maps[flow_map_name];

			return flow;
		}

		/// <summary>
		/// Builds one routing per flow-map assignment that names a flow present in this page
		/// sequence. Each routing holds the target region names and the headers of its source
		/// flows. An empty list means this sequence has nothing to render.
		/// </summary>
		private GenericList calculateFlowRoutings(RenderingContext rc, IntermediateFormatHeader psheader)
		{
			GenericList routings = new GenericList();

			// get a PageSequenceContentIterator
			PageSequenceContentIterator content_iterator = rc.getIntermediateFormat().getPageSequenceContentIterator(psheader);
			if (content_iterator == null)
			{
				Logger.getLogger().info("no page-sequence or page-sequence-wrapper elements found");
				return routings;
			}
			content_iterator.read();

			bool flow_map_reference_used = this.getFlowMapReferenceWasUsed(psheader);

			// get the flow-map referenced (or the "implied" one that will have been created automatically).
			FOFlowMap flow_map = this.getFlowMapForPageSequenceHeader(rc, psheader);

			if (flow_map == null)
			{
				throw new ibex4.exceptions.IbexException("Cannot find flow map for page sequence at line " + psheader.lineNumber);
			}
			GenericList flow_headers = IntermediateFormat.getFlowHeaders(psheader);

			GenericList flow_names = new GenericList();
			foreach(IntermediateFormatHeader h in flow_headers)
			{
				flow_names.push_back(h.flowName);
			}

			GenericList static_content_headers = IntermediateFormat.getStaticContentHeaders(psheader);
			GenericList static_content_names = new GenericList();

			foreach(IntermediateFormatHeader h in static_content_headers)
			{
				static_content_names.push_back(h.flowName);
			}

			// iterate over the assignments in the flow-map
			// for each assigment
			// see if we have a flow of that name
			// if so, 
			// - see if we have already got a routing for this flow, if we haven't then create one
			// - add this flow to this routing
			// - add the region-name mentioned


			GenericList assignments = flow_map.getAssignments();
			// Works on a copy, so the extra assignments made below are not added to the shared
			// implied map.
			GenericList assignments_copy = new GenericList(assignments);

			// if no flow map was specified with a flow-map-reference attribute
			// then scan all the flows in the intermediate format, and check that there are flow-name-specifiers for them in the auto-generated implied flow map
			// if there aren't any, make up some.
			if (!flow_map_reference_used)
			{
				if (flow_names != null)
				{
					GenericList temp = new GenericList(flow_names);
					temp.add_range(static_content_names);

					foreach(string flow_name in temp)
					{
						if (!ArrayHelper.contains(FlowMapRegionNames.names, flow_name) && !flow_map.getMapsThisFlowName(flow_name))
						{
							FOFlowAssignment a = new FOFlowAssignment(rc);
							FOFlowSourceList ss = new FOFlowSourceList(rc);
							FOFlowTargetList st = new FOFlowTargetList(rc);
							FOFlowNameSpecifier s = new FOFlowNameSpecifier(rc, flow_name);
							FORegionNameSpecifier f = new FORegionNameSpecifier(rc, flow_name);

							ss.push_back(s);
							st.push_back(f);
							a.setTarget(st).setSource(ss);
							assignments_copy.push_back(a);
						}  // if this is a flow-name not a region-name
					}  // for each flow name
				}  // if there are flows in this page sequence
			}  // if this page sequence had no flow map, so we use the automatically created "implied" flow map


			if (assignments_copy == null || assignments_copy.size() == 0)
			{
				Logger.getLogger().info("no assignments in flow map, so no content for this page sequence");
				return routings;
			}

			// iterate over each assignment, finding a routing for it if we can, or creating one if we have to
			foreach(FOFlowAssignment assignment in assignments_copy)
			{
				FlowRouting routing = null;

				FOFlowSourceList sources = assignment.getSourceList();
				FOFlowTargetList targets = assignment.getTargetList();

				if (sources != null && targets != null)
				{
					GenericList fns = sources.getFlowNameSpecifiers();
					if (fns != null && !ibex4.collections.GenericList.empty(fns))
					{
						foreach(FOFlowNameSpecifier fns_spec in fns)
						{
							if (!fns_spec.getHasProperty(Ids.FLOW_NAME_REFERENCE))
							{
								Logger.getLogger().info("found a fo:flow-name-specifier with no flow-name-reference");
							}
							else
							{
								string flow_name_spec = fns_spec.get(Ids.FLOW_NAME_REFERENCE).getString(fns_spec);

								// make sure there's a flow in the page sequence for this flow map, as we really don't want to render ones where there isn't
								if (flow_names.Contains(flow_name_spec) || static_content_names.Contains(flow_name_spec))
								{
									// check we haven't already found another assignment for this flow
									foreach(FlowRouting r in routings)
									{
										foreach(IntermediateFormatHeader h in r.flowHeaders)
										{
											if (h.flowName != null && h.flowName.Equals(flow_name_spec))
											{
												throw new Exception(flow_map.getXMLLocation() + "flow map contains two flow-name-specifiers for the flow \"" + flow_name_spec + "\"");
											}
										}
									}

									// A routing and its region names are created only once per
									// assignment, on the first matching specifier. Later
									// specifiers in the same assignment add their flows to that
									// routing.
									if (routing == null)
									{
										routing = new FlowRouting();
										routings.push_back(routing);

										GenericList t = targets.getRegionNameSpecifiers();

										if (t != null)
										{
											foreach(FORegionNameSpecifier rns in t)
											{
												if (!rns.getHasProperty(Ids.REGION_NAME_REFERENCE))
												{
													Logger.getLogger().info(flow_map.getXMLLocation() + "found a fo:region-name-specifier with no region-name-reference");
												}
												else
												{
													string r = rns.get(Ids.REGION_NAME_REFERENCE).getString(fns_spec);
													routing.addRegionName(r);
												}
											}
										}
									}

									IntermediateFormatHeader hh = IntermediateFormat.getChildFlowHeader(psheader, flow_name_spec);
									routing.flowHeaders.push_back(hh);
								}
							}
						}  // for each flow-name-specifier
					}  // if flow-name-specifiers are NOT missing from the fo:source element
				}  // if sources and targets are not NULL
			}  // for each assignment in the page sequence's flow map

			if (routings.empty())
			{
				Logger.getLogger().info("no flows mapped to regions for this page sequence");
				return routings;
			}


			// make sure we didn't find any flows that were supposed to go to different regions sometimes, e.g. 2 content element in one flow 
			this.checkFlowsNotStaticAndNormal(routings, flow_names, static_content_names);

			// set the routing types
			this.setFlowRoutingTypes(routings, flow_names, static_content_names);

			if (content_iterator != null)
			{
				content_iterator.close();
			}

			return routings;
		}

		private void setFlowRoutingTypes(GenericList flowRoutings, GenericList flowNames, GenericList staticContentNames)
		{
			foreach(FlowRouting r in flowRoutings)
			{
				r.setTypeFromChildren(flowNames, staticContentNames);
			}
		}

		private void logFlowRoutings(GenericList flowRoutings)
		{
		}

		private void checkFlowsNotStaticAndNormal(GenericList flowRoutings, GenericList flowNames, GenericList staticContentNames)
		{
			foreach(FlowRouting fr in flowRoutings)
			{
				fr.checkAllChildrenAreOneType(flowNames, staticContentNames);
			}
		}

		/// <summary>
		/// Lays out one page sequence page by page: body flows first, then static content, then the
		/// page is saved. Blank pages are inserted wherever page parity requires them.
		/// </summary>
		private void outputOnePageSequence(RenderingContext rc, IntermediateFormatHeader psheader)
		{
			// loop round, doing this each time round, to force as much content into 
			// the page as possible
			rc.setCurrentPageSequenceHeader(psheader);

			GenericList flowRoutings = calculateFlowRoutings(rc, psheader);
			if (flowRoutings == null || flowRoutings.empty())
			{
				return ;
			}

			// we are going to split the flowrouting list into 2 lists,
			// one for those that are non static-content and one for those that are
			// on the grounds that the algorithm should be faster

			GenericList non_static_flow_routings = new GenericList();
			GenericList static_flow_routings = new GenericList();

			foreach(FlowRouting r in flowRoutings)
			{
				if (r.type == eFlowRoutingType.fo_static_content)
				{
					static_flow_routings.push_back(r);
				}
				else
				{
					non_static_flow_routings.push_back(r);
				}
			}

			if (non_static_flow_routings.size() == 0)
			{
				return;
			}

			// A sequence with no body-content routing, no subheaders or no flows renders nothing,
			// and no page sequence object is created for it.
			if (psheader == null || psheader._subheaders == null)
			{
				return;
			}

			IReadOnlyList flow_headers = psheader._subheaders.subset(new SelectorFlowAndStaticContentHeaders());
                
			if (GenericList.empty(flow_headers))
			{
				return ;
			}
			int flows_mapped_count = 0;

			FOFlowMap flow_map = this.getFlowMapForPageSequenceHeader(rc, psheader);

			// The loop stops at the first mapped flow. Flows before it that are not mapped get a
			// warning, while those after it are not checked.
			foreach(IntermediateFormatHeader flow_header in flow_headers)
			{
				if (flow_map.getMapsThisFlowName(flow_header.flowName))
				{
					flows_mapped_count++;
					break;
				}
				else
				{
					Logger.getLogger().warning("the flow with flow-name=\"" + flow_header.flowName + "\" is not mapped to any region");
				}
			}
			if (flows_mapped_count == 0)
			{
				return;
			}

            	
			// now we know that we want to render stuff, then
			// create the FOPageSequence
			// and we setup the master page for the first time

			createPageSequenceObject(rc, psheader);

			// loop round
			//    a. generating the body content complete pages up until everything in 
			//       the body flows fits somewhere
			//    b. laying out the static content on the page
			//    c. committing the page

			Assembler assembler = rc.getAssembler();

			GenericList flow_routings_to_empty_bodies_off = new GenericList();
			GenericList flow_routings_to_empty_bodies_on = new GenericList();

			AbstractPageMaster apm = rc.getCurrentAbstractPageMaster();

			// for each of the flow routings which deal with NORMAL content (as opposed to static-content)
			// we check whether any of the regions in the flow routing are in the current page master
			// those which have none are left out of the layout loop


			foreach(FlowRouting fr in non_static_flow_routings)
			{
				MapOfRegionsOnCurrentPage map_of_regions_on_current_page = fr.getMapOfRegionsOnCurrentPage();


				if (map_of_regions_on_current_page == null || map_of_regions_on_current_page.empty())
				{
					GenericList region_names_in_fr = fr.getRegionNames();
					if (this.getNoRegionsInFlowRoutingAreInPageMaster(rc, apm, region_names_in_fr))
					{
						flow_routings_to_empty_bodies_off.push_back(fr);
					}
					else
					{
						flow_routings_to_empty_bodies_on.push_back(fr);
					}
				}
			}

			// Layout continues while any mapped body flow has content left, or while footnotes or
			// before-floats are still pending on any region, so that deferred content gets its own
			// pages after the flows themselves are exhausted.
			while ((anyContentRemainsInAnyFlow(rc, flow_routings_to_empty_bodies_on)) ||
				rc.anyPendingFootnotesOnAnyRegion() || (rc.getAnyPendingBeforeFloatsOnAnyRegion()))
			{
				assembler.initialiseNewPage();


				LogicalPage page = rc.getLogicalPage();
				AreaStack stack = new AreaStack(page.getPageViewportArea(), page.getPageReferenceArea());



				foreach(FlowRouting fr in flow_routings_to_empty_bodies_on)
				{
					layoutAllRegionsInFlowRouting(stack, rc, fr, true, false);
				}



				FormattingResult fr_result = rc.getLastFormattingResult();
                
				// if the page position expectation doesn't match the current page,
				// we have to go round again
				if (getPagePositionMeansNewPageMaster(rc, flow_routings_to_empty_bodies_on))
				{
					makeNewPageMasterAndRedoContent(rc, flow_routings_to_empty_bodies_on);
				}
                
				// static content
				foreach(FlowRouting fr in static_flow_routings)
				{
					layoutAllRegionsInFlowRouting(stack, rc, fr, false, true);
				}

				// Consecutive pages with nothing in their body regions are counted, and the count
				// resets on any page with body content. A limit of 3 throws on the fourth empty
				// page in a row, which stops a loop that keeps producing pages without placing any
				// content.
				if (rc.Settings.DetectEmptyPages)
				{
					Boolean is_this_page_empty = page.getHasNothingInBodyRegions();
					if (is_this_page_empty)
					{
						this.m_sequential_empty_pages++;
						if (this.m_sequential_empty_pages > rc.Settings.MaxEmptyPagesBeforeException)
						{
							StringBuilder sb = new StringBuilder();
							sb.Append("Created more than ");
							sb.Append(rc.Settings.MaxEmptyPagesBeforeException);
							sb.Append(" sequential empty pages ");
							throw new IbexEmptyPageCountExceededException(sb.ToString());
						}

					}
					else
					{
						this.m_sequential_empty_pages = 0;
					}
				} // if we are detecting empty pages

				Boolean is_last_page = false;

				// Static content is laid out before the page is saved. The page is saved with
				// is_last_page false, and forced blank mode is cleared before moving on to the
				// next page.
				assembler.layoutStaticContent().saveCurrentPage(is_last_page).setForcingBlankPage(false, false).advancePageSequence();


				pages_generated++;
				this.reportProgress(rc);

				LogicalPage lp = rc.getLogicalPage();
				if (lp != null && fr_result != null)
				{
					Boolean create_blank_page = false;
					Int32 pn = lp.getPageNumberLogical();
					// A terminating odd-page break that ends on an odd logical page, or an
					// even-page break that ends on an even one, needs a blank page in between. For
					// example, an odd-page break after page 3 inserts a blank page 4 so the
					// content resumes on page 5.
					Boolean odd = (pn % 2) == 1;
					if (fr_result.terminating_break_type == break_type.odd_page)
					{
						if (odd)
						{
							create_blank_page = true;
						}
					}
					else if (fr_result.terminating_break_type == break_type.even_page)
					{
						if (!odd)
						{
							create_blank_page = true;
						}
					}
					if (create_blank_page)
					{
						Boolean io = true;
						// If the last formatting result overflowed, the blank page is not marked
						// as last.
						if (fr_result != null && fr_result.overflow)
						{
							io = false;
						}
						this.createBlankPage(rc, assembler, flow_routings_to_empty_bodies_on, static_flow_routings, io);
					}
				}

				// The disposing flag is held only while the page is disposed, and the current page
				// is then cleared so nothing that follows refers to the disposed page.
				rc.setDisposing(true);
				lp.disposeOfCurrentPage();
				rc.disposePage(lp);
				rc.setDisposing(false);
				rc.setCurrentPage(null);


				// The region maps are per-page, so they are cleared for every routing before the
				// next page recalculates them.
				foreach(FlowRouting fr in flowRoutings)
				{
					fr.getMapOfRegionsOnCurrentPage().clear();
				}

				// use this opportunity to reparent any overhanging blocks in the intermediate format
				// which are stored in the rendering context.
				foreach(FlowRouting fr in flow_routings_to_empty_bodies_on)
				{
					MultiFlowReader mfr = fr.getMultiFlowReader();
					if (mfr != null)
					{
						AbstractFlowOrStaticContent fasc = mfr.getFlow();
                        
						GenericList bl = rc.getPendingBlocks(fr);

						if (!GenericList.empty(bl))
						{
							this.reparent(bl, fasc);
						}

						GenericList fn = rc.getPendingFootnotes(fr);
						if (!GenericList.empty(fn))
						{
							this.reparent(fn, fasc);
						}

					}
				}

				// A MaxPages of 0 or less means no limit. When the limit is reached the loop stops
				// even if content remains.
				int max_pages = rc.Settings.MaxPages;
				if (max_pages > 0)
				{
					if (pages_generated >= max_pages)
					{
						Logger.getLogger().severe("EXCEEDED " + max_pages + " pages in debug mode");
						break;
					}
					else
					{
						// Every 100th page is logged, but only when a page limit is set.
						if ((pages_generated % 100) == 0)
						{
							Logger.getLogger().info("page:" + pages_generated);
						}
					}
				}

			}  // while more content

			// A blank page may still be needed after the last page of the sequence. This one is
			// marked as the last page.
			bool insert_blank = assembler.getDoWeNeedToInsertBlankPage(psheader);

			if (insert_blank)
			{
				createBlankPage(rc, assembler, non_static_flow_routings, static_flow_routings, true);
			}

			if (!GenericList.empty(flowRoutings))
			{
				foreach(FlowRouting fr in flowRoutings)
				{
					fr.close();
				}
			}

		}  // outputOnePageSequence

		/// <summary>
		/// Forces a blank page that shows only static content. Forced mode is switched off again
		/// once the page is saved.
		/// </summary>
		private void createBlankPage(RenderingContext rc, Assembler assembler, GenericList nonStaticFlowRoutings, GenericList staticFlowRoutings, Boolean is_last_page)
		{
			assembler.setForcingBlankPage(true, is_last_page).initialiseNewPage();
			LogicalPage page = rc.getLogicalPage();

			AreaStack stack = new AreaStack(page.getPageViewportArea(), page.getPageReferenceArea());

			foreach(FlowRouting fr in staticFlowRoutings)
			{
				layoutAllRegionsInFlowRouting(stack, rc, fr, false, true);
			}

			assembler.layoutStaticContent().saveCurrentPage(false).setForcingBlankPage(false, false);
		} // createBlankPage

		private void reparent(GenericList blocks, AbstractFlowOrStaticContent flow)
		{
			if (GenericList.empty(blocks))
			{
				return ;
			}
			foreach(BlockLevelNode block in blocks)
			{
				block.clearParent().setParent(flow);
			}

		}

		/// <summary>
		/// Reads the master-reference of the sequence and makes that master current, then resets
		/// it, so page selection starts again from the first page. Throws if the name is missing or
		/// has no page master.
		/// </summary>
		private void createPageSequenceObject(RenderingContext rc, IntermediateFormatHeader psheader)
		{
			// build the page sequence object

			PageSequenceContentIterator contentIterator = rc.getIntermediateFormat().getPageSequenceContentIterator(psheader);

			// skip over the start marker
			contentIterator.read();

			GenericMap attribs = contentIterator.getAttributes();
			string name = (string) attribs.getString("master-reference");
			if (name == null)
			{
				throw new Exception("line " + contentIterator.getLineNumber() + " fo:page-sequence-master has no master-reference attribute");
			}

			FOLayoutMasterSet lms = rc.getLayoutMasterSet();
			StringToPageMasterMap pms = lms.getPageMasters();

			if (pms == null)
			{
				throw new Exception("line " + contentIterator.getLineNumber() + " page-sequence found but there are no page masters");
			}
			if (!pms.ContainsKey(name))
			{
				throw new Exception("line " + contentIterator.getLineNumber() + " no page sequence found called " + name);
			}
			AbstractPageMaster pm = (AbstractPageMaster) pms[name];

			rc.setCurrentAbstractPageMaster(pm);

			if (pm == null)
			{
				throw new Exception("line " + contentIterator.getLineNumber() + " page-sequence has master-reference attribute \"" + name + "\" but there are no page masters with this name");
			}
			pm.reset();

			FOPageSequence psObj = new FOPageSequence(rc);

			psObj.setHeaderOffset(psheader.byte_offset);
			// Each new page sequence gets the next number in the document-wide sequence count.
			psObj.setPageSequenceCountWithinDocument(rc.getPageSequenceCounter());
			rc.incrementPageSequenceCounter();

			rc.setCurrentPageSequence(psObj);

			XMLContext xmlcontext = new XMLContext(contentIterator.getLineNumber());

			psObj.setProperties_ZOrder_Parent(attribs, xmlcontext, true);
			psObj.setAbstractPageMaster(pm);

			contentIterator.close();

		}

		/// <summary>
		/// Lays out each named region of the routing that is present on the current page, in the
		/// order the names are listed. After each region, markers are committed when asked,
		/// before-floats are collected, overflows are reported, tables and string alignments are
		/// fixed up, and bidi is applied. A page break stops the remaining regions.
		/// </summary>
		private void layoutAllRegionsInFlowRouting(AreaStack stack, RenderingContext rc, FlowRouting flow_routing, bool commit_markers, bool writing_static_content)
		{
			if (rc == null || flow_routing == null)
			{
				return ;
			}

			LogicalPage page = rc.getLogicalPage();
			if (page == null)
			{
				return ;
			}

			GenericList regions_actually_on_page = page.getUsedRegions();

			// assign corresponding regions in the page master if we can
			flow_routing.calculateWhichRegionsAreOnCurrentPage(regions_actually_on_page);

			rc.setCurrentFlowRouting(flow_routing);

			MapOfRegionsOnCurrentPage map_of_regions_on_current_page = flow_routing.getMapOfRegionsOnCurrentPage();

			if (map_of_regions_on_current_page == null || map_of_regions_on_current_page.empty())
			{
				return ;
			}

			GenericList region_names = flow_routing.getRegionNames();

			foreach(string name in region_names)
			{
				FORegion r_p_match = null;

				// returns null if no match
				r_p_match = (FORegion) map_of_regions_on_current_page.getObject(name);

				if (r_p_match == null)
				{
					Logger.getLogger().info("region " + name + " is not on this page");
					continue;
				}
				else
				{
					// null this field out so that we can tell which FormattingResults we got from this content only
					rc.setLastFormattingResult(null);

					stack.push(r_p_match);

					// lays out the mainreferencearea of a region body, or layout the
					// normal content of a start or end region
					layoutOneRegion(stack, rc, flow_routing, writing_static_content);

					if (commit_markers && rc.getMarkersAreUsedInThisDocument())
					{
						commitMarkers(rc, r_p_match);
					}

					// anything pending to be positioned under this region in this block-progression-dimension
					commitBeforeFloats(rc, r_p_match, flow_routing);

					reportOverflows(r_p_match);

					fixupVariableOrSplitTablesAndStringAligns(rc, r_p_match);

					r_p_match.applyBidi(rc);

					stack.pop();


					// might be a page break
					FormattingResult formatting_result = rc.getLastFormattingResult();
					if (formatting_result != null && formatting_result.getIsAPageBreak())
					{
						break;
					}

				}
			}     // each region name in the flow routing
		}

		/// <summary>
		/// Reads ahead at most ReadAheadWindow letters, minus those already waiting in the region;
		/// static content is read without limit. If fewer letters than the window come back, the
		/// flow is treated as complete.
		/// </summary>
		private void layoutOneRegion(AreaStack stack, RenderingContext rc, FlowRouting flow_routing, Boolean writing_static_content)
		{
			FORegion region = stack.getRegion();

			// static content has only one reader, which can immediately have its data

			if (flow_routing.type == eFlowRoutingType.fo_static_content)
			{
				flow_routing.initialiseReader(true);
			}
			else
				if (flow_routing.getMultiFlowReader() == null)
				{
					flow_routing.initialiseReader(false);
				}


			Assembler assembler = rc.getAssembler();

			assembler.setCurrentRegionName(region.getName()).setCurrentFlowRouting(flow_routing);

			// if there is blocks waiting, we output as much of these as possible
			// before reading from the Intermediate format

			// only in flows can we have normal content, not in static-content elements

			if (!writing_static_content)
			{
				GenericList block_list = rc.getPendingBlocks(flow_routing);
				if (!GenericList.empty(block_list))
				{
					region.addUnpositionedNormalBlocks(block_list);
					block_list.clear();
				}

				GenericList footnote_list = rc.getPendingFootnotes(flow_routing);
				if (!GenericList.empty(footnote_list))
				{
					region.addUnpositionedFootnoteBlocks(footnote_list);
					footnote_list.clear();
				}

				GenericList before_floats_list = rc.getPendingBeforeFloats(flow_routing);
				if (!GenericList.empty(before_floats_list))
				{
					region.addUnpositionedBeforeFloats(before_floats_list);
					before_floats_list.clear();
				}
			} // if not writing static content

			ObjectWithAttributes[] current_regions = new ObjectWithAttributes[2];
			current_regions[0] = rc.getLogicalPage();
			current_regions[1] = region;

			Boolean data_is_complete = false;

			MultiFlowReader reader2 = flow_routing.getMultiFlowReader();

			NodeCountingVisitorWithLetters countingFilter = new NodeCountingVisitorWithLetters(rc.Settings.ReadAheadWindow);

			int lettersAlreadyInRegion = 0;

			Boolean reader_has_just_advanced = !writing_static_content;

			if (reader_has_just_advanced)
			{
				countingFilter.reset();

				GenericList unpos_normal_blocks = region.getUnpositionedNormalBlocks();
				if (!GenericList.empty(unpos_normal_blocks))
				{
					foreach(BlockLevelNode b in unpos_normal_blocks)
					{
						b.accept(countingFilter);

						if (countingFilter.getFinished())
						{
							/* we already have enough "letters" to fill our buffer, so 
							 * we aren't going to need more .. */

							break;
						}
					}
				}
				lettersAlreadyInRegion = countingFilter.getCount();
			}

			int windowSize = 0;

			if (writing_static_content)
			{
				/* read everything */
				windowSize = Int32.MaxValue;
			}
			else
			{
				windowSize = rc.Settings.ReadAheadWindow - lettersAlreadyInRegion;
			}

			if (windowSize > 0)
			{
				// the next call does multiflow reading, and the parsing of the XML data into logical layout structures
                
				reader2.resetElementsStartsReadCount();
				int letters_read = reader2.advance(rc, windowSize, current_regions);

				this._elements_read_total += reader2.getElementStartsRead();

				// For example, with a window of 500, a read that returns 320 letters means the
				// data is complete.
				if (letters_read < windowSize)
				{
					data_is_complete = true;
				}
				reader_has_just_advanced = true;
			}
			else
			{
				reader_has_just_advanced = false;
			}

			// normal flows are rendered as body regions, and we also
			// explicitly check for the body region

			if (flow_routing.type != eFlowRoutingType.fo_static_content || region is FORegionBody)
			{
				// render a single body region, outputting as much as we can and allocating
				// new pages as necessary.

				renderOneBodyRegion(rc, stack, flow_routing, data_is_complete);
			}
			else
			{
				// so after regions, before regions etc. are handled here

				region.setFlowRouting(flow_routing);
			}

			// Static content is read again for every page, so its reader is closed after each use.
			if (flow_routing.type == eFlowRoutingType.fo_static_content)
			{
				flow_routing.close();
			}
		}

		public void deleteTempFile(RenderingContext rc)
		{
			if (rc != null)
			{
				IntermediateFormat iff = rc.getIntermediateFormat();
				if (iff != null)
				{
					iff.deleteTempFile();
				}
			}
		}

		/// <summary>
		/// Records every marker of the current flow as placed on this physical page, then visits
		/// the region to commit its markers.
		/// </summary>
		private void commitMarkers(RenderingContext rc, FORegion region)
		{
			// commit any markers that we can

			Int32 code = rc.getLogicalPage().getPageNumberPhysical();

			AbstractFlowOrStaticContent tflow = rc.getCurrentFlowOrStaticContent();

			if (tflow != null)
			{
				GenericMap map = tflow.getMarkers();

				if (!GenericMap.empty(map))
				{
					foreach(DictionaryEntry de in map)
					{
						GenericList ll = (GenericList) de.Value;
						foreach(FOMarker fm in ll)
						{
							fm.updatePlacedPages(code);
							rc.addMarkerOccurrence(tflow, fm, code);
						}
					}
				}
			}

			IVisitor visitor = new MarkerCommitVistor(rc, code);
			region.accept(visitor);
		}

		public void renderOneBodyRegion(RenderingContext rc, AreaStack stack, FlowRouting fr, Boolean data_is_complete)
		{
			// lays out the pending content of the flow routing into the body region
			// of the current page

			if (rc.getLogicalPage() == null)
			{
				return ;
			}

			PageLayoutManager manager = new PageLayoutManager();

			GenericList footnote_block_list = rc.getPendingFootnotes(fr);
			GenericList block_list = rc.getPendingBlocks(fr);

			LogicalPage page = rc.getLogicalPage();

			manager.layoutBodyRegion(rc, stack, page, block_list, footnote_block_list, data_is_complete);

            
		}

		/// <summary>
		/// Returns false while footnotes or blocks are still pending, because the page-position
		/// layout only applies once all flow content has been placed.
		/// </summary>
		private bool getPagePositionMeansNewPageMaster(RenderingContext rc, GenericList nonStaticFlowRoutings)
		{
			LogicalPage lp = rc.getLogicalPage();
			if (lp == null)
			{
				return false;
			}

			foreach (FlowRouting fr in nonStaticFlowRoutings)
			{
				GenericList footnotes = rc.getPendingFootnotes(fr);

				if (!GenericList.empty(footnotes))
				{
					return false;
				}

				GenericList blocks = rc.getPendingBlocks(fr);
				if (!GenericList.empty(blocks))
				{
					return false;
				}
			}
            

			FOPageSequence pageSeq = rc.getCurrentPageSequence();

			String existing = getFirstOrOnlyMasterName(rc);

			if (existing != null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// On logical page 1 the only-page layout is preferred. Otherwise the last-page layout is
		/// used, with first-page status passed along.
		/// </summary>
		private string getFirstOrOnlyMasterName(RenderingContext rc)
		{
			FOPageSequence pageSeq = rc.getCurrentPageSequence();

			Boolean footnotes_now = getNowOnFirstPage(rc);

			string result;

			// drop through if there is no page 1 or we don't want page 1 next time through
			if (footnotes_now)
			{
				result = pageSeq.getNameOfPagePositionOnlyLayout();
				if (result != null)
				{
					return result;
				}
			}

			result = pageSeq.getNameOfPagePositionLastLayout(footnotes_now);
			return result;
		}


		private bool getNowOnFirstPage(RenderingContext rc)
		{
			bool result = false;
			if (rc.getLogicalPage() != null)
			{

				int pn = rc.getPageNumberLogical();
				if (pn == 1)
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Moves the span areas and footnote extents of each body region onto the regions rebuilt
		/// from the new layout, matched by region name. Footnote areas of a region are moved only
		/// if its main area had span areas.
		/// </summary>
		private void reformatForPagePosition(RenderingContext rc, string name_of_layout)
		{
			LogicalPage lp = rc.getLogicalPage();
			GenericList used_regions = lp.getUsedRegions();
			if (GenericList.empty(used_regions))
			{
				return ;
			}

			// pick up all SRAs on lp
			// keep them temporarily safe while the regions are recreated

			GenericMap old_mains = new GenericMap();
			GenericMap old_footnotes = new GenericMap();

			GenericMap old_footnote_extents = new GenericMap();

			IReadOnlyList body_regions = used_regions.subset(new ibex4.collections.SelectorBodyRegions());

			foreach(FORegion region in body_regions)
			{
				// this is all dependent on region names being the same across the page layouts 

				string region_name = region.getName();

				MainReferenceArea m = region.getMainReferenceArea();
				FootnoteReferenceArea f = region.getFootnoteReferenceArea();

				if (m != null)
				{
					GenericList s_m = m.getSRAs();
					if (!GenericList.empty(s_m))
					{
						old_mains.Add(region_name, s_m);
					}
				}
				if (f != null)
				{
					old_footnote_extents.setStringInt(region_name, f.allocation_block_progression_dimension);

					GenericList s_f = f.getSRAs();
					if (!GenericList.empty(s_f))
					{
						old_footnotes.Add(region_name, s_f);
					}
				}

			}

			FOPageSequence page_sequence = (FOPageSequence) rc.getCurrentPageSequence();
			lp.recreateRegions(rc, page_sequence, name_of_layout);

			foreach(DictionaryEntry de in old_mains)
			{
				string region_name = (string) de.Key;
				GenericList l = (GenericList) de.Value;
				GenericList fl = (GenericList) old_footnotes.getObject(region_name);

				// the new region
				FORegion r = lp.getBodyRegion(region_name);
				if (r != null)
				{
					MainReferenceArea m = r.getMainReferenceArea();
					if (m != null && !GenericList.empty(l))
					{
						// attach it to the new page

						foreach(SpanReferenceArea sra in l)
						{
							sra.setParent(m);
							m.push_back(sra);
						}
					}

					FootnoteReferenceArea f = r.getFootnoteReferenceArea();
					if (f != null)
					{
						if (old_footnote_extents.ContainsKey(region_name))
						{
							Int32 extent = old_footnote_extents.getInt(region_name);
							f.allocation_block_progression_dimension = extent;
							f.content_block_progression_dimension = extent;
							// The footnote area is placed at the bottom of the new region. For
							// example, a 700000 content height with a 50000 extent gives a top
							// offset of 650000.
							f.allocation_offset_top_edge = r.content_block_progression_dimension - extent;

						}
						if (!GenericList.empty(fl))
						{
							// attach it to the new page
							foreach(SpanReferenceArea sra in fl)
							{
								sra.setParent(f);
								f.push_back(sra);
							}
						}
					}
				}
			}
		}

		private void makeNewPageMasterAndRedoContent(RenderingContext rc, GenericList nonStaticFlowRoutings)
		{
			String existing = getFirstOrOnlyMasterName(rc);
			if (existing != null)
			{
				reformatForPagePosition(rc, existing);
			}
		}

		private void commitBeforeFloats(RenderingContext rc, FORegion region, FlowRouting flow_routing)
		{
			GenericList before_floats = new GenericList();

			IVisitor visitor = new ibex4.visitors.FindPositionedBeforeFloatAnchors(rc, before_floats);
			region.accept(visitor);
            
			if (!GenericList.empty(before_floats))
			{
				GenericList l = rc.getPendingBeforeFloats(flow_routing);
				l.add_range(before_floats);
			}
		}


		private void fixupVariableOrSplitTablesAndStringAligns(RenderingContext rc, FORegion region)
		{
			GenericList vTables = new GenericList();
			GenericList sTables = new GenericList();
			IVisitor visitor = new FindVariableAndSplitTables(rc, vTables, sTables);
			region.accept(visitor);

			foreach(FOTable t in vTables)
			{
				t.repositionHeaderBodiesAndFooter();
			}

			foreach(FOTable t in sTables)
			{
				t.applyStringColumnAligns();
			}
		}

		private void reportOverflows(FORegion region)
		{
			IVisitor visitor = new OverflowReportingVisitor();
			region.accept(visitor);
		}

		private bool anyContentRemainsInAnyFlow(RenderingContext rc, GenericList nonStaticFlowRoutings, GenericList bad_frs)
		{
			foreach(FlowRouting fr in nonStaticFlowRoutings)
			{
				if (!bad_frs.contains(fr))
				{
					GenericList blocks = rc.getPendingBlocks(fr);
					if (!GenericList.empty(blocks))
					{
						Boolean block_is_first_in_current_region = false;
						FOSimplePageMaster current_simple_page_master = rc.getCurrentSimplePageMaster();
						GenericList f_r_frs = fr.getRegionNames();
						if (current_simple_page_master != null && !GenericList.empty(f_r_frs))
						{
							foreach(string m_p_r_name in f_r_frs)
							{
								if (current_simple_page_master.getContainsRegion(m_p_r_name))
								{
									block_is_first_in_current_region = true;
									break;
								}
							}
						}

						if (!block_is_first_in_current_region)
						{
							return false;
						}
					}

					if (!GenericList.empty(blocks))
					{
						return true;
					}
					else
					{
						if (fr.getMultiFlowReader() == null)
						{
							fr.initialiseReader(false);
						}
						if (!fr.getMultiFlowReader().getCompleted())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True while any routing still has pending blocks or an unfinished reader. The reader is
		/// created the first time it is needed, so an unread flow still counts as having content.
		/// </summary>
		private bool anyContentRemainsInAnyFlow(RenderingContext rc, GenericList good_non_static_flow_routings)
		{
			FOSimplePageMaster fosp = rc.getCurrentSimplePageMaster();

			foreach(FlowRouting fr in good_non_static_flow_routings)
			{
				GenericList blocks = rc.getPendingBlocks(fr);
				if (!GenericList.empty(blocks))
				{
					Boolean block_is_first_in_current_region = false;
					GenericList f_r_frs = fr.getRegionNames();
					if (fosp != null && !GenericList.empty(f_r_frs))
					{
						foreach(string m_p_r_name in f_r_frs)
						{
							if (fosp.getContainsRegion(m_p_r_name))
							{
								block_is_first_in_current_region = true;
								break;
							}
						}
					}
				}

				if (!GenericList.empty(blocks))
				{
					return true;
				}
				else
				{
					if (fr.getMultiFlowReader() == null)
					{
						fr.initialiseReader(false);
					}
					if (!fr.getMultiFlowReader().getCompleted())
					{
						return true;
					}
				}

			}
			return false;
		}

		/// <summary>
		/// True when the routing names no regions, when the page master resolves to no single page
		/// masters, or when none of the routing's region names appear in them.
		/// </summary>
		private bool getNoRegionsInFlowRoutingAreInPageMaster(RenderingContext rc, AbstractPageMaster current_page_master, GenericList region_names_in_fr)
		{
			// we use this to check whether any of the region names in the flow routing
			// match the names of any of the regions in the current page master

			if (GenericList.empty(region_names_in_fr))
			{
				return true;
			}

			GenericList page_master_names = current_page_master.getAllSinglePageMasterNames();

			if (GenericList.empty(page_master_names))
			{
				return true;
			}

			GenericList all_of_the_regions_in_the_current_page_master = new GenericList();

			FOLayoutMasterSet ms = rc.getLayoutMasterSet();
			StringToPageMasterMap masters = ms.getPageMasters();

			foreach(string name in page_master_names)
			{
				AbstractPageMaster pm = null;

				pm = (AbstractPageMaster) masters.getObject(name);
				if (pm is FOSimplePageMaster)
				{
					FOSimplePageMaster sp = (FOSimplePageMaster) pm;
					sp.getAllRegionNames(all_of_the_regions_in_the_current_page_master);
				}
			}

			foreach(string flow_routing_region_name in region_names_in_fr)
			{
				if (all_of_the_regions_in_the_current_page_master.contains(flow_routing_region_name))
				{
					return false;
				}
			}

			return true; ;
		}


		private void reportProgress(RenderingContext rc)
		{
			IProgressCallback c = rc.getProgressCallback();
			if (c == null)
			{
				return ;
			}
			IntermediateFormat i = rc.getIntermediateFormat();
			if (i == null)
			{
				return ;
			}
			float element_count = i.getCountOfBlockElementsInPageSequences();
			// A page sequence holding no block elements would divide by zero, so no progress is
			// reported for it.
			if (element_count < 1.0f)
			{
				return ;
			}
			// Progress is measured in block elements written, not in pages, because the final page
			// count is not known in advance. For example, 250 written of 1000 gives 25%.
			float percent = (100.0f * rc.getBlockElementsWrittenCount()) / (float) element_count;


			// A report needs a new page since the last report, more than 10 pages in all and a
			// non-zero percentage; each report must also exceed the last reported percentage by
			// more than one point, so with a last report of 40% a value of 40.5 is held back and
			// 41.2 is sent.
			if (pages_generated > _pages_generated_at_last_progress_report && pages_generated > 10 && percent != 0.0f)
			{
				// The written count can run past the total, so the value is capped at 100 before
				// it is compared or reported.
				percent = System.Math.Min(percent, 100.0f);

				if ((percent - 1.0f) > _pages_generated_at_last_progress_report_percentage)
				{
					_pages_generated_at_last_progress_report_percentage = percent;
					c.Report(percent);
					_pages_generated_at_last_progress_report = pages_generated;
				}
			}
		}
	} // class 

} // namespace
