using System;
using ibex4.exceptions;

namespace ibex4.fonts.truetype.tables
{

	internal class Loca : ICloneable
	{
		private int endOfTable_ = 0;

		public int getEndOfTable()
		{
			return endOfTable_;
		}

		public void setEndOfTable(int end)
		{
			endOfTable_ = end;
		}

		/// <summary>
		/// Copies the end-of-table offset, which is a value field, into the new object.
		/// </summary>
		public object Clone()
		{
			try
			{
				return MemberwiseClone();//use Memberwise clone because clone is protected on System.Object
			}
			catch (Exception e)
			{
				throw new IbexException(e);
			}
		}
	}
}
