/*
 * The base paragraph direction, stored as zero for right-to-left and one for left-to-right.
 */
namespace ibex4.constants {
	enum eBaseEmbeddingLevel { rightToLeft=0, leftToRight=1 };
	
}
