/*
 * Holds a line whose content is written later, together with what is needed to emit it at that
 * point: the layout line, its transform, the logical page number and the inline width saved when
 * it was deferred. Each instance is named "DL" plus a hex number taken from a static counter that
 * all instances share. The object number is not set by the constructor; it is assigned afterwards
 * through setObjectNumber, and a writer can use it to reference the line's content. The line can
 * be cleared or swapped later, while the name stays fixed.
 */
namespace ibex4.destinations.pdf
{
	using System;
	using ibex4.formattingobjects;

	internal class PDFDeferredLine
	{
		private int _logical_page_number = 0;
		private int _objectNumber;
		private String _name;

		/// <summary>
		/// Shared by every instance and bumped once per construction, so the first name made is
		/// "DL64" because 100 is 64 in hex, and the next is "DL65".
		/// </summary>
		private static long _s_name_key = 100;

		private int _saved_inline_progression_dimension = 0;
		private bool _is_last_line_in_para = false;
		private ibex4.formattingobjects.FOLine _line;
		private Transform _transform;

		public PDFDeferredLine(ibex4.formattingobjects.FOLine line, Transform line_transform, int logicalPageNumber, int inline_progression_dimension)
		{
			_line = line;
			// A null line is accepted; only a non-null line is flagged as deferred.
			if (_line != null)
			{
				_line.setDeferred(true);
			}
			_logical_page_number = logicalPageNumber;
			_saved_inline_progression_dimension = inline_progression_dimension;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("DL").Append(Convert.ToString(_s_name_key++, 16));
			_name = sb.ToString();
			// line_transform must not be null, because it is dereferenced on the next line.
			_transform = line_transform;
			_transform.transformed_object = null;
		}

		public int getSavedInlineProgressionDimension()
		{
			return _saved_inline_progression_dimension;
		}

		public int getPhysicalPageNumber()
		{
			// Returns 0 for every instance; no physical page number is stored.
			return 0;
		}

		public bool getIsLastLineInPara()
		{
			return _is_last_line_in_para;
		}

		public void setIsLastLineInPara(bool is_last)
		{
			_is_last_line_in_para = is_last;
		}

		public int getLogicalPageNumber()
		{
			return _logical_page_number;
		}

		public void setObjectNumber(int n)
		{
			_objectNumber = n;
		}

		public int getObjectNumber()
		{
			return _objectNumber;
		}

		public String getName()
		{
			return _name;
		}

		public ibex4.formattingobjects.FOLine getLine()
		{
			return _line;
		}
		
		public void clearLine()
		{
			_line = null;
		}

		public PDFDeferredLine setLine(ibex4.formattingobjects.FOLine line)
		{
			_line = line;
			return this;
		}
		
		public Transform getTransform()
		{
			return _transform;
		}

		public PDFDeferredLine setTransform(Transform transform)
		{
			_transform = transform;
			return this;
		}
	}
}
