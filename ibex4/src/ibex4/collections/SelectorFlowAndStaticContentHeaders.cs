using ibex4.intermediateformat;

namespace ibex4.collections{
	/// <summary>
	/// select only the headers of flows and static contents
	/// </summary>
	internal class SelectorFlowAndStaticContentHeaders : ListSelector{
		public override bool include_in_subset(object test) {
			IntermediateFormatHeader header = test as IntermediateFormatHeader;
			return(header != null && (header.type == header_type.flow || header.type == header_type.static_content));
			}
		public SelectorFlowAndStaticContentHeaders():base(){}

		}
	}
