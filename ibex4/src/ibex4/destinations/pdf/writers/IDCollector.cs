/*
 * Records element ids and index keys as a node is written to PDF, tying each to the current page.
 * collectIdsAndIndexKeys is the entry point. Ids are saved with the logical page number and the
 * page-sequence object number. Index keys are saved with the physical page number. An id the
 * adapter has not seen before also gets a zero-offset dummy text run, added through the
 * WriterAdapter under the current transform. When LogXYOfIdentifiedBlocks is set, ids are also
 * logged with their page and offsets.
 */
using ibex4.logical;
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;
using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for IDCollector.
	/// </summary>
	internal class IDCollector
	{
		public void collectIdsAndIndexKeys( WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ObjectWithAttributes source, bool add_objects )
		{
			collectIdAttributes( adapter, tstack, source, add_objects );
			collectIndexKeyAttributes( adapter, source );

			if ( adapter.getRC().Settings.LogXYOfIdentifiedBlocks )
			{
				logIdAttributes( adapter, stack, source );
			}
		}

		protected void collectIndexKeyAttributes( WriterAdapter adapter, ObjectWithAttributes source )
		{
			if ( source.getHasProperty( Ids.INDEX_KEY ) )
			{
				string indexKeyName = ( source.get( Ids.INDEX_KEY ) ).getString( source );
				string indexKeyRefID = ( source.get( Ids.REF_INDEX_KEY ) ).getString( source );

				// A key that StringHelper.empty reports as empty is dropped, and only the physical
				// page number ppn goes into the entry.
				if ( !StringHelper.empty( indexKeyName ) )
				{
					// get the page numbers of the current page
					RenderingContext rc = adapter.getRC();
					int lpn = rc.getPageNumberLogical();
					int ppn = rc.getPageNumberPhysical();

					rc.addIndexEntry( indexKeyName, indexKeyRefID, ppn );
				}
			}
		}

		protected void logIdAttributes( WriterAdapter adapter, AreaStack stack, ObjectWithAttributes source )
		{
			if ( source.getHasProperty( Ids.ID ) )
			{
				string id = ( source.get( Ids.ID ) ).getString( source );

				if ( id != null && id.Length > 0 )
				{
					LogicalPage lpage = adapter.getRC().getLogicalPage();
					if ( lpage != null )
					{
						int lpageNumber = lpage.getPageNumberLogical();

						int x;
						int y;

						// Both offsets are accumulated relative to the region through the area
						// stack.
						x = source.getCumulativeOffsetFromRegionH( stack );
						y = source.getCumulativeOffsetFromRegionV( stack );

						Logger.getLogger().info( "element id=\"" + id + "\" page=\"" + lpageNumber + "\" x=\"" + x + "\" y=\"" + y + "\"" );
					}
				}
			}
		}

		protected void collectIdAttributes( WriterAdapter adapter, TransformationStack tstack, ObjectWithAttributes source, bool add_objects )
		{
			string id = null;
			if ( source.getHasProperty( Ids.ID ) )
			{
				id = ( source.get( Ids.ID ) ).getString( source );
			}
			if ( !StringHelper.empty( id ) )
			{
				LogicalPage lpage = adapter.getRC().getLogicalPage();
				if ( lpage != null )
				{
					int lpageNumber = lpage.getPageNumberLogical();
					RenderingContext rc = adapter.getRC();
					// This stays 0 when there is no current page sequence.
					long fopagesequenceobjectnumber = 0;
					FOPageSequence fopagesequence = rc.getCurrentPageSequence();
					if ( fopagesequence != null )
						fopagesequenceobjectnumber = fopagesequence.getObjectNumber();
					// saveId runs for every occurrence of an id. The dummy run below is added only
					// when the adapter has no empty text object for that id yet.
					rc.saveId( id, lpageNumber, fopagesequenceobjectnumber );

					if ( !adapter.getEmptyTextObjectExistsForId( id ) )
					{
						Run to = createDummyRun( adapter.getRC() );
						to.setOffsets( 0, 0, 0 );
						to.uid = source.get( Ids.ID ).getString( source );
						to.source_was_root = source is FODocument_Implementation;
						adapter.addEmptyTextObject( tstack.peek(), id, to, source.z_index, add_objects );
						if ( source is PageReferenceArea )
						{
							// The transform's second argument is the area's block-progression
							// dimension less its top-edge offset, e.g. 20000 - 2000 = 18000.
							Transform t = new Transform( 1, source.allocation_block_progression_dimension - source.allocation_offset_top_edge, 0 );
							to.setTransformToStartOfRun( t );
						}

					}
				}
			}
		}

		private Run createDummyRun( RenderingContext rc )
		{
			Run to;
			to = new DummyTextObject( 12.0f, rc.getFallbackFontHandle() );
			return to;
		}
	}
}
