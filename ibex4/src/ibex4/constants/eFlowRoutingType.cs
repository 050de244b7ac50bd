namespace ibex4.constants {
/*
• If the value of flow-name-specified is 
- ''fo:flow'', then
a. if the reference-orientation of the 
region-ref is 0 or 180 then the region is the region
on the current page-reference-area with the 
specified region-name, if one exists and is 
empty, and otherwise if one was specified 
by the master-reference the first such region 
filling the requirements. It is an error if 
none of these regions exist.
*/

	enum eFlowRoutingType { fo_flow, fo_static_content }

}
