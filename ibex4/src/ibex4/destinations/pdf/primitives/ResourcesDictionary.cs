namespace ibex4.destinations.pdf.primitives{internal class ResourcesDictionary:PrimitiveDictionary{private ProcSet _procset=new ProcSet();public ProcSet getProcSet(){return _procset;}}}
