/*
 * Column header that also carries a Type, which a caller can assign to ListViewItemSorter.DataType
 * to choose number, date or text comparison.
 */
using System;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	public class TypedColumnHeader : ColumnHeader
	{
		private Type _dataType;
		public Type DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
			}
		}

		public TypedColumnHeader(string text,
			int width,
			HorizontalAlignment align,
			Type dataType)
		{
			this.Text = text;
			this.Width = width;
			this.TextAlign = align;
			DataType = dataType;
		}
	}
}
