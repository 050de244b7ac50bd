/*
 * Plain holder for three public boolean flags, with no behaviour.
 */
using System;

namespace ibex4.utils
{
	class KWNResult
	{
		public Boolean column;
		public Boolean page;
		public Boolean keepIsOnChild;
	}
}
