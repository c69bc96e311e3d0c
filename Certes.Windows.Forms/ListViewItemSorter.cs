/*
 * Compares two list view items by the text of the sub-item at SortColumn. The two strings go to a
 * comparer that is picked each time DataType is set, and Order then keeps, negates or discards the
 * result.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Certes.Util;

namespace Certes.Windows.Forms
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface
	/// that compares two list view items by the text of one column.
	/// </summary>
	public class ListViewItemSorter : IComparer
	{
		private int _columnToSort;
		private SortOrder _orderOfSort;
		private Type _dataType;
		private IComparer _comparer;

		public int SortColumn
		{
			get
			{
				return _columnToSort;
			}
			set
			{
				_columnToSort = value;
			}
		}

		public SortOrder Order
		{
			get
			{
				return _orderOfSort;
			}
			set
			{
				_orderOfSort = value;
			}
		}

		public Type DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
				// Only double and DateTime get their own comparers; any other type, null included,
				// falls back to case-insensitive text comparison.
				if (_dataType == typeof(double))
				{
					_comparer = new DoubleComparer();
					return;
				}
				if (_dataType == typeof(DateTime))
				{
					_comparer = new DateTimeComparer();
					return;
				}
				_comparer = new CaseInsensitiveComparer();
			}
		}

		public ListViewItemSorter()
		{
			SortColumn = 0;
			Order = SortOrder.None;
			DataType = typeof(string);
		}

		public int Compare(object x, object y)
		{
			int compareResult;
			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;
			// SortColumn must be a valid sub-item index in both items, and both arguments must be
			// ListViewItem instances or the casts throw.
			compareResult = _comparer.Compare(itemX.SubItems[_columnToSort].Text, itemY.SubItems[_columnToSort].Text);
			if (_orderOfSort == SortOrder.Ascending)
			{
				return compareResult;
			}
			if (_orderOfSort == SortOrder.Descending)
			{
				return -compareResult;
			}
			// With SortOrder.None every pair compares equal.
			return 0;
		}
	}
}
