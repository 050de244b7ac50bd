using ibex4.intermediateformat;

namespace ibex4.reading.root{internal class RootReader:XMLEventReader{public RootReader(){_eventMap.Add("root",new RootEventHandler());}protected override IFIterator getIterator(IntermediateFormat iform){return iform.getRootIterator();}}}
