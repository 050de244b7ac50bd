/*
 * Character formatting object built only on FOInlineWhichDoesNotContainCharacterData, through its
 * constructor.
 */
using torbera.constants;
using xslfo.fo;
using xslfo.interfaces.fo;
using xslfo.renderer;
using xslfo.util;
using xslfo.utils.helpers;

namespace xslfo.formattingobjects {
	internal class FOCharacter : FOInlineWhichDoesNotContainCharacterData {
		public FOCharacter(RenderingContext rc):base(rc) {
		}
	}
}
