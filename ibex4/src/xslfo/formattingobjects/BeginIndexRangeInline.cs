/*
 * Inline without character data that marks the start of an index range. It is flagged as dynamic,
 * and make produces its text-less begin-range word.
 */
using xslfo.interfaces;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
	class BeginIndexRangeInline : FOInlineWhichDoesNotContainCharacterData,IWordFactory_WordHasNoText
	{
		#region Constructors
		public BeginIndexRangeInline(RenderingContext rc) : base(rc)
		{			
			setHasDynamicContent(true);
		}
        /// <summary>
        /// Each call returns a new word bound to whatever page rc reports as current at that
        /// moment.
        /// </summary>
        public FOWord make(float fontSize, RenderingContext rc)
        {
            FOWord word = new FOWordBeginIndexRange(rc,fontSize, rc.getCurrentPage());
            return word;
        }
        #endregion
    }
}
