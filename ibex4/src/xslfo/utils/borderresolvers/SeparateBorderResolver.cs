/*
 * Resolves table borders under the separate border model. For the header, the footer and each body
 * in turn, it clears the four borders on every row and then asks that section to build its own
 * separate border objects. Bodies also recalculate their traits with the table's orientation
 * before that step. init must supply the table before resolve runs, and resolve does nothing when
 * the table is null.
 */
namespace xslfo.utils.borderresolvers
{
	using xslfo.collections;
	using xslfo.renderer;
	using xslfo.formattingobjects;

	using torbera.logging;

	/// <summary>
	/// This one resolves borders when the 'border-separation' is set to "separate". 
	/// </summary>
    internal class SeparateBorderResolver : BorderResolver
	{
		/// <summary>
		/// Passed into every clear call and replaced by its result, across all rows of all sections
		/// of one resolve.
		/// </summary>
		private bool                _warningIssued = false;

		public override void init(RenderingContext rc, FOTable table)
		{
			this._rc           = rc;
			this._table        = table;
		}

		public override void resolve()
		{
			if (_table == null)
			{
				return;
			}
			else
			{
				FOTableHeader    head = _table.getHeader();
				if (head != null)
				{
					clearRowBorders(head);
					head.createSeparateBorderObjects();
				}

				FOTableFooter    foot = _table.getFooter();
				if (foot != null)
				{
					// The header and footer are passed where an FOTableBody is expected, so both
					// must derive from it.
					clearRowBorders(foot);
					foot.createSeparateBorderObjects();
				}

				GenericList bodies = _table.getBodies();
				foreach (FOTableBody body in bodies)
				{
					clearRowBorders(body);
					// Only bodies get this trait recalculation; the header and footer go straight
					// to creating border objects.
					body.calculateTraitsRecursively(_rc,_table.traits_orientation);
					body.createSeparateBorderObjects();
				}
			}
		}

		private void clearRowBorders(FOTableBody body)
		{
			// Walks the row list from start() through next until null; each node's ptr must be an
			// FOTableRow or the cast throws.
			for (FORowCollectionNode n = body.getRows().start(); n!=null; n = n.next)
			{
				FOTableRow row = (FOTableRow)n.ptr;
				this._warningIssued = row.traits.borderAfter.clear(row,this._warningIssued);
				this._warningIssued = row.traits.borderBefore.clear(row,this._warningIssued);
				this._warningIssued = row.traits.borderStart.clear(row,this._warningIssued);
				this._warningIssued = row.traits.borderEnd.clear(row,this._warningIssued);
			}
		}
	}
}
