using System;

using ibex4.logging;
using ibex4.constants;

using ibex4.logical;
using ibex4.regions;

using ibex4.collections;

namespace ibex4.renderer {
	/// <summary> The underlying diff XSLT tools allows you to generate change bars and then put them into
	/// a document twice, alowing you to put each change bar into as many places as you want it to
	/// appear (including putting it more than one box, obviously).
	/// 
	/// With that in mind, consider that the XSLT designer might do as follows to make use of one or
	/// more change bars.
	/// 
	/// -- generate change bar A
	/// -- put it in X more places
	/// -- generate change bars B, C, D
	/// -- put one of those in a few more places
	/// -- generates change bar E
	/// 
	/// The current code basically does an index-of search for the change bar when looking to
	/// calculate its dimensions. But the above scenario implies that we need to remember the first
	/// change bar A as file as the last set of change bars B, C, D, E created.
	/// 
	/// -- A stays in the current generation of change bars
	/// -- B, C, D, E are put into a new generation of change bars
	/// 
	/// Thus, the correct semantics is to only look in the current generation of change bars, not the
	/// all-inclusive collection of change bars that has been seen from beginning to end of the
	/// document.
	/// 
	/// Note that the conventional logic of "OK if ran out of current generation of change bars,
	/// spawn new generation" has the same effect, but is not as flexible because the code to change
	/// bars would have to call in here specifically whereas the current solution means that change
	/// bars are carried inside the ChangeBars object and the simple code in the AreaStack turns them
	/// over.
	/// 
	/// This may seem too much rigamorole for a rare case but in fact in practice this scenario is
	/// quite common when a change bar is used to emphasize that a column in a table has changed.
	/// 
	/// Note that passing empty fo:change-bar-end should no-op if change-bar-begin is in effect or
	/// operate the change bars in effect if not. This is merely a syntax equivalence and is ignored
	/// in favor of treating these elements as equivalent, that is, treat the fo:change-bar-end as a
	/// reference to a specific change bar begin and have no issue with change bars being seen out of
	/// order.</summary>
	class ChangeBarGeneration {
		/// <summary>
		/// Index of this generation of bars; NO_CHANGE_BARS (-1) marks that no generation is in
		/// effect.
		/// </summary>
		public int generation;
		public const int NO_CHANGE_BARS = -1;
		private GenericList _bars = new GenericList();

		public bool empty() {
			return GenericList.empty(_bars);
		}

		/// <summary>
		/// Records the target in every open bar, and adds each bar once to the page list when that
		/// list is given; a null list skips only the page bookkeeping.
		/// </summary>
		public void addTargetToAllBars(ObjectWithAttributes target, GenericList change_bars_appearing_on_page) {
			if (!empty()) {
				foreach (ChangeBar bar in _bars) {
					bar.addBlock(target);
					if (change_bars_appearing_on_page != null && !change_bars_appearing_on_page.contains(bar)) {
						change_bars_appearing_on_page.push_back(bar);
					}
				}
			}
		}

		public void addBar(ChangeBar bar) {
			_bars.push_back(bar);
		}

		public void addBars(GenericList others) {
			if (!GenericList.empty(others)) {
				_bars.add_range(others);
			}
		}

		public void addBars(ChangeBarGeneration other) {
			if (other == null || other.empty())
				return;
			_bars.add_range(other._bars);
			return;
		}

		/// <summary>
		/// Closes the most recently opened bar whose change-bar name matches the end's, searching
		/// backwards so that with duplicate names only the latest begin is removed. An end with no
		/// match is silently ignored, while an end on an empty generation logs a warning.
		/// </summary>
		public void remove(ObjectWithAttributes end) {
			if (empty()) {
				Logger.getLogger().warning("found a change-bar-end at " + end.getXMLLocation() + " cannot find matching change-bar-begin");
				return;
			}

			var bar_name = end.get(Ids.CHANGE_BAR_CLASS);
			var search_to_end_bar_with_this_bar_name = bar_name.getSpecifiedWithUnits();

			for (var i = _bars.size() - 1; i >= 0; i--) {
				var bar = (ChangeBar)_bars.getAt(i);
				var this_bars_name = bar.get(Ids.CHANGE_BAR_CLASS).getSpecifiedWithUnits();

				if (search_to_end_bar_with_this_bar_name.Equals(this_bars_name)) {
					_bars.remove(bar);
					return;
				}
			}
		}

		/// <summary>
		/// Empties every bar's block list but keeps the bars open, so they can collect blocks again
		/// on the next page.
		/// </summary>
		public void clearChangeBarBlockLists() {
			if (GenericList.empty(_bars))
				return;
			foreach (ChangeBar bar in _bars) {
				bar.clearBlocksList();
			}
		}
	}

	class ChangeBar : ObjectWithAttributes, ibex4.interfaces.AnObjectWithBorders {
		private bool _should_be_rendered;
		private GenericList _objects_inside_change_bar = new GenericList();

		public ChangeBar(RenderingContext rc) : base(rc) {
		}

		public bool getShouldBeRendered() {
			return _should_be_rendered;
		}

		public void clearBlocksList() {
			_objects_inside_change_bar.clear();
		}

		public void addBlock(ObjectWithAttributes block) {
			_objects_inside_change_bar.push_back(block);
		}

		/// <summary>
		/// Sets this bar's vertical extent to the union of its blocks inside the given normal-flow
		/// reference area; blocks in other areas are skipped. If none qualify, the bar is marked
		/// not to be rendered.
		/// </summary>
		public void updateDimensions(NormalFlowReferenceArea containing_nfra) {
			_should_be_rendered = false;
			if (GenericList.empty(_objects_inside_change_bar)) {
				return;
			}

			bool found_y_extent = false;

			int block_y_location;
			ibex4.formattingobjects.FOLine fol;
			int end_y, current_end_y;

			foreach (ObjectWithAttributes block in _objects_inside_change_bar) {
				if (object.ReferenceEquals(block.getContainingNFRA(), containing_nfra)) {
					block_y_location = block.getCumulativeOffsetFromNFRA_V(null);

					// The return value is discarded.
					block.getContainingReferenceArea();
					
					fol = block.getContainingLine();

					// If it's on a line which is deferred, the cached_top_offset is an estimate
					// atbest, so we have to add it back in; otherwise, the above call will not have
					// accounted for the offset and while it is " close enough" for most cases, it can get
					// pretty far off sometimes (for example, the 69-2 test in XSLTTestSuite).
					if (fol != null && fol.getIsDeferred()) {
						block_y_location += fol.cached_top_offset;
					}

					// The first matching block seeds the extent, and later blocks widen it. For
					// example, a top of 100 and height 20, merged with a block at 90 of height 50,
					// gives top 90 and height max(140,120)-90 = 50.
					if (!found_y_extent) {
						this.allocation_offset_top_edge = block_y_location;
						this.allocation_block_progression_dimension = block.allocation_block_progression_dimension;
						_should_be_rendered = true;
						found_y_extent = true;
					} else {
						end_y = block_y_location + block.allocation_block_progression_dimension;
						current_end_y = this.allocation_offset_top_edge + this.allocation_block_progression_dimension;

						this.allocation_offset_top_edge = Math.Min(this.allocation_offset_top_edge, block_y_location);
						this.allocation_block_progression_dimension = Math.Max(end_y, current_end_y) - this.allocation_offset_top_edge;
					}
				}
			}
		}
	}
}
