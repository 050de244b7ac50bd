using xslfo.utils;

namespace xslfo.formattingobjects
{
	/// <summary>
	/// Strategy for attaching floats to their parent.
	/// </summary>
	internal abstract class FloatHandlingStrategy
	{
		/// <summary>
		/// Returns whether the caller should still attach the float in the usual way.
		/// </summary>
		public abstract bool attachChildObjectToParent(XMLContext context, FOFloat block);
	}

	/// <summary>
	/// For handling floats of the before variety.
	/// </summary>
	internal class BeforeFloatHandlingStrategy:FloatHandlingStrategy
	{
		/// <summary>
		/// Functions slightly differently for float before vs the rest.
		/// </summary>
		public override bool attachChildObjectToParent(XMLContext context, FOFloat block)
		{
			// A before-float is moved up to the flow or static content, whatever its position in
			// the tree.
			FlowOrStaticContent flow = block.getContainingFlowOrStaticContent();
			block.setParent(flow);

			//We need to know we are at the top-level so that we can
			//clear our area on page finish.
			block.setIsTopLevel(true);	
			// False tells the caller that the parent has already been set here.
			return false;
		}
	}
}
