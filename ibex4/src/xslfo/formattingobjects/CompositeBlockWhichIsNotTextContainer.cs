/*
 * Composite block formatting object that refuses character data directly; it inherits everything
 * else from FOCompositeBlock and keeps its own type when cloned.
 */
using System;
using torbera.constants;
using xslfo.renderer;
using xslfo.utils.helpers;

namespace xslfo.formattingobjects {
	
	internal class CompositeBlockWhichIsNotTextContainer : FOCompositeBlock, ICloneable {
		public CompositeBlockWhichIsNotTextContainer(RenderingContext rc):base(rc) {
		}

		public override Boolean canContainCharacterData() {
			return false;
		}

		public override Object Clone() {
			// The cast holds because base.Clone is expected to return an object of the runtime
			// type.
			CompositeBlockWhichIsNotTextContainer o = ((CompositeBlockWhichIsNotTextContainer)(base.Clone()));
			return o;
		}
	}
}
