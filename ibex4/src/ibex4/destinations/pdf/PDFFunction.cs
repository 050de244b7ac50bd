namespace ibex4.destinations.pdf
{
	using logging;
	using ibex4.interfaces;
	using primitives;
	using ibex4.collections;
	using xml;
	using renderer;


}
