/*
 * Replaces cell editing in a DataGrid column with whole-row selection: Edit never calls the base
 * editor and only moves the grid's row selection to the row being edited.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
	/// <summary>
	/// When used as the cell renderer in a DataGridTableStyle, the cell 
	/// will not take the focus when the row of the cell gets selected.
	/// </summary>
	public class DataGridNoActiveCellColumn : DataGridTextBoxColumn
	{
		/// <summary>
		/// -1 means no row has been selected through this column yet.
		/// </summary>
		private int SelectedRow = -1;
		
		protected override void Edit(
			System.Windows.Forms.CurrencyManager source,
			int rowNum, 
			System.Drawing.Rectangle bounds, 
			bool readOnly, 
			string instantText, 
			bool cellIsVisible 
			) {
			// Example: editing row 2 and then row 5 unselects 2 and selects 5; editing row 5 again
			// skips the unselect.
			if ((SelectedRow > -1) && (SelectedRow != rowNum))
			{
				this.DataGridTableStyle.DataGrid.UnSelect(SelectedRow);
			}
			SelectedRow = rowNum;
			this.DataGridTableStyle.DataGrid.Select(SelectedRow);
		}
	}
}
