/*
 * Text case transformations; capitalize is zero and the default, and there is no none member.
 */
namespace ibex4.constants {
	enum eTextTransform { capitalize, uppercase, lowercase }
}
