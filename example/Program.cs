/*
 * Example caller of the Certes.Windows.Forms controls: one window with a rich text editor, a web
 * browser panel, an auto-sizing grid and a list view sorted by the clicked column, whose placement
 * is remembered.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Certes.Windows.Forms;

namespace Certes.Example
{
	public class ExampleForm : Form
	{
		private ListView _listView = new ListView();
		private ListViewItemSorter _sorter = new ListViewItemSorter();

		public ExampleForm()
		{
			Text = "Certes controls";
			ClientSize = new Size(800, 600);
			new PersistWindowState(this, @"Software\Certes\Example");

			RichTextBoxEx editor = new RichTextBoxEx();
			editor.SetBounds(0, 0, 400, 300);
			editor.TextBox.Text = "Select text, then press Ctrl-B or a toolbar button.";

			WebBrowserEx browser = new WebBrowserEx(true, true);
			browser.SetBounds(400, 0, 400, 300);

			DataTable table = new DataTable("Items");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Sold", typeof(bool));
			table.Columns.Add("Price", typeof(double));
			table.Rows.Add("Lamp", false, 12.5);
			table.Rows.Add("Chair", true, 40.0);
			AutoGrid grid = new AutoGrid();
			grid.SpecifyRelativeColumnWidth(2, 2);
			grid.DataSource = table;

			_listView.SetBounds(400, 300, 400, 300);
			_listView.View = View.Details;
			_listView.Columns.Add(new TypedColumnHeader("Item", 150, HorizontalAlignment.Left, typeof(string)));
			_listView.Columns.Add(new TypedColumnHeader("Bids", 100, HorizontalAlignment.Right, typeof(double)));
			_listView.Columns.Add(new TypedColumnHeader("Ends", 150, HorizontalAlignment.Left, typeof(DateTime)));
			_listView.Items.Add(new ListViewItem(new string[] { "lamp", "10", "2026-12-24 10:00:00" }));
			_listView.Items.Add(new ListViewItem(new string[] { "Chair", "9", "2026-12-20 18:30:00" }));
			_listView.Items.Add(new ListViewItem(new string[] { "desk", "100", "2027-01-02 09:15:00" }));
			_listView.ListViewItemSorter = _sorter;
			_listView.ColumnClick += new ColumnClickEventHandler(ListView_ColumnClick);

			Controls.AddRange(new Control[] { editor, browser, grid, _listView });
			// Sized once bound and on the form, so that its layout shares out the width.
			grid.SetBounds(0, 300, 400, 300);
		}

		private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// A second click on the same column reverses the order.
			_sorter.Order = (_sorter.SortColumn == e.Column && _sorter.Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			_sorter.SortColumn = e.Column;
			_sorter.DataType = ((TypedColumnHeader)_listView.Columns[e.Column]).DataType;
			_listView.Sort();
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
