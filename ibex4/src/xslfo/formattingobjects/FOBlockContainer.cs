/*
 * Block container formatting object. It takes no direct character data, from its base class,
 * counts as a reference area and is not a destination for text; cloning keeps its type.
 */
using System;
using torbera.constants;
using xslfo.@base.formattingobjects;
using xslfo.interfaces;
using xslfo.renderer;
using xslfo.utils.helpers;

namespace xslfo.formattingobjects {
	internal class FOBlockContainer : CompositeBlockWhichIsNotTextContainer, AReferenceArea, ICloneable {
		public FOBlockContainer(RenderingContext rc):base(rc) {
		}

		/// <summary>
		/// Marks this object as establishing its own reference area, as the AReferenceArea
		/// interface also indicates.
		/// </summary>
		public override Boolean isReferenceArea() {
			return true;
		}

		public override Boolean isTextDestination() {
			return false;
		}

		public override Object Clone() {
			FOBlockContainer o = ((FOBlockContainer)(base.Clone()));
			return o;
		}
	}
}
