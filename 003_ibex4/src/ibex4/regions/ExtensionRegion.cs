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
