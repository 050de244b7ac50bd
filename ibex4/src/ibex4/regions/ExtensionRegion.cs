using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.destinations.pdf.writers;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.regions {
	/// <summary>
	/// Side regions always have one column and keep their own marginalia queue, adding each block
	/// at most once.
	/// </summary>
	internal abstract class ExtensionRegion : FORegion {
		private GenericList _unpositioned_marginalia_blocks = new GenericList();

		public ExtensionRegion(RenderingContext rc, string name, eRegionType type) : base(rc, name, type, 1) {}
		public override void addUnpositionedMarginaliaBlock(FOMarginalia block) {
			if (!_unpositioned_marginalia_blocks.contains(block)) {
				_unpositioned_marginalia_blocks.push_back(block);
			}
		}

		public GenericList getUnpositionedMarginaliaBlocks() {
			return _unpositioned_marginalia_blocks;
		}

		/// <summary>
		/// How far below the top of the body each note's holding block starts. Read before the
		/// notes are laid out here, since that makes this region's area their parent.
		/// </summary>
		public int[] getTopsOfHoldingBlocks() {
			int[] tops = new int[_unpositioned_marginalia_blocks.size()];
			for (int i = 0; i < tops.Length; i++) {
				tops[i] = ((FOMarginalia)_unpositioned_marginalia_blocks.getAt(i)).getParent().getCumulativeOffsetFromRegionV(null);
			}
			return tops;
		}

		/// <summary>
		/// Moves each laid-out note down beside its holding block; a note moves at least as far as
		/// the note before it, so the notes never overlap.
		/// </summary>
		public void moveNotesBesideHoldingBlocks(int[] tops) {
			int shift = 0;
			for (int i = 0; i < tops.Length; i++) {
				FOMarginalia note = (FOMarginalia)_unpositioned_marginalia_blocks.getAt(i);
				shift = System.Math.Max(shift, tops[i] - note.allocation_offset_top_edge);
				note.allocation_offset_top_edge += shift;
			}
		}

	}

	internal class FOExtensionRegionStart : ExtensionRegion {
		public FOExtensionRegionStart(RenderingContext rc, string name, eRegionType type) : base(rc, name, type) 
		{
		}
	}
	internal class FOExtensionRegionEnd : ExtensionRegion {
		public FOExtensionRegionEnd(RenderingContext rc, string name, eRegionType type) : base(rc, name, type) {
		}

	}
}
