/*
 * Tests the Windows Forms controls on real forms that are shown and pumped with
 * Application.DoEvents, so that handles, layout and hit testing exist before any assertion runs.
 * User input is imitated by invoking protected event methods through reflection in Raise, or
 * through the small MouseGrid subclass. A private tool tip field is read by reflection as well.
 * Covered are the auto-sizing grid, the no-active-cell column, the typed list view sorter,
 * registry window persistence, the rich text editor and its toolbar, toolbar ordering, the browser
 * panel and Form1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Certes.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Certes.Tests
{
	public class FormsTests
	{
		/// <summary>
		/// These flags reach the non-public instance members used by Raise and by the tool tip
		/// lookup.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		// Raises a protected On<Event> method the way the control's own window would.
		static void Raise(object control, Type declaring, string method, object args)
		{
			// GetMethod returns null when no such non-public instance method is found, and the
			// call then throws NullReferenceException, so a misspelled method name fails the test.
			declaring.GetMethod(method, Hidden).Invoke(control, new object[] { args });
		}

		/// <summary>
		/// Searches depth-first: each child is tested before its own children, the first match in
		/// Controls order is returned, and null is returned when nothing matches.
		/// </summary>
		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T ?? Find<T>(c);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Showing the form and pumping messages once creates and lays out the child controls. The
		/// caller disposes the returned form through using.
		/// </summary>
		static Form Show(params Control[] controls)
		{
			Form form = new Form();
			form.ClientSize = new Size(600, 400);
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Builds three rows with string, bool and double columns. The table name "Items" is the
		/// name the grid's table style is expected to take.
		/// </summary>
		static DataTable Items()
		{
			DataTable table = new DataTable("Items");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Sold", typeof(bool));
			table.Columns.Add("Price", typeof(double));
			table.Rows.Add("lamp", false, 1.5);
			table.Rows.Add("chair", true, 2.5);
			table.Rows.Add("desk", false, 3.5);
			return table;
		}

		/// <summary>
		/// Runs once for each way of binding: setting DataSource, calling SetDataBinding, and
		/// binding a DataSet through DataMember. Each must produce a style named after the table.
		/// </summary>
		[Theory]
		[InlineData("DataSource")]
		[InlineData("SetDataBinding")]
		[InlineData("DataMember")]
		public void AutoGridNamesStyleAfterListAndSharesWidthByWeight(string binding)
		{
			AutoGrid grid = new AutoGrid();
			grid.SetBounds(0, 0, 500, 300);
			using (Show(grid))
			{
				// Column 2 gets weight 2, so after layout it should be about twice as wide as the
				// text column, which keeps the default weight.
				grid.SpecifyRelativeColumnWidth(2, 2);
				DataTable table = Items();
				if (binding == "DataSource")
					grid.DataSource = table;
				else if (binding == "SetDataBinding")
					grid.SetDataBinding(table, "");
				else
				{
					DataSet set = new DataSet();
					set.Tables.Add(table);
					grid.DataSource = set;
					grid.DataMember = "Items";
				}
				Assert.True(grid.TableStyles.Contains("Items"));
				GridColumnStylesCollection columns = grid.TableStyles["Items"].GridColumnStyles;
				// The bool column's width is read before any resize; the assertions below show it
				// takes no part in sharing out the width.
				int boolWidth = columns[1].Width;
				int changes = 0;
				grid.MinimumColumnWidthChanged += delegate { changes++; };

				// Setting the minimum raises MinimumColumnWidthChanged once and lays the columns
				// out again: in the 500-pixel grid the name column exceeds 100 pixels while the
				// bool column keeps its width.
				grid.MinimumColumnWidth = 10;
				Assert.Equal(1, changes);
				Assert.Equal(boolWidth, columns[1].Width);
				Assert.True(columns[0].Width > 100);
				// The first share may take one spare pixel, and the second column's two shares one more.
				Assert.InRange(columns[2].Width - 2 * columns[0].Width, -2, 0);

				// Assigning the same value again raises no event, while a new value does.
				grid.MinimumColumnWidth = 10;
				Assert.Equal(1, changes);
				grid.MinimumColumnWidth = 300;
				Assert.Equal(2, changes);
				// At 300 the minimum outweighs the share-out. The name column is held at exactly
				// 300 and the double-weight column at 600, together wider than the grid. The bool
				// column is still untouched.
				Assert.Equal(new[] { 300, boolWidth, 600 }, new[] { columns[0].Width, columns[1].Width, columns[2].Width });
			}
		}

		/// <summary>
		/// Exposes the protected mouse handlers so points can be fed straight into the grid. Cell
		/// returns the centre point of a cell's bounds.
		/// </summary>
		class MouseGrid : AutoGrid
		{
			public void Hover(Point p) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }
			public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
			public Point Cell(int row, int column)
			{
				Rectangle r = GetCellBounds(row, column);
				return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
			}
		}

		[Fact]
		public void AutoGridMouseShowsCellSelectsRowAndFlipsBool()
		{
			MouseGrid grid = new MouseGrid();
			grid.SetBounds(0, 0, 500, 300);
			DataTable table = Items();
			grid.DataSource = table;
			using (Show(grid))
			{
				grid.MinimumColumnWidth = 10;
				// The tool tip is private, so it is read by the field name m_ToolTip; if that
				// field is renamed, this line fails.
				ToolTip tip = (ToolTip)typeof(AutoGrid).GetField("m_ToolTip", Hidden).GetValue(grid);

				// Hovering over row 1 of the text column shows that cell's text as the tip, and
				// pressing the cell selects its whole row.
				grid.Hover(grid.Cell(1, 0));
				Assert.Equal("chair", tip.GetToolTip(grid));
				grid.Press(grid.Cell(1, 0));
				Assert.True(grid.IsSelected(1));

				// Pressing a bool cell turns false into true, and a DBNull value also ends up
				// true.
				grid.Hover(grid.Cell(0, 1));
				grid.Press(grid.Cell(0, 1));
				Assert.Equal(true, table.Rows[0]["Sold"]);
				table.Rows[2]["Sold"] = DBNull.Value;
				grid.Hover(grid.Cell(2, 1));
				grid.Press(grid.Cell(2, 1));
				Assert.Equal(true, table.Rows[2]["Sold"]);

				// Setting the current cell in code, without the mouse, still selects its row.
				grid.CurrentCell = new DataGridCell(2, 0);
				Assert.True(grid.IsSelected(2));
			}
		}

		[Fact]
		public void AutoGridKeepsResizeBorderPressesFromBaseGrid()
		{
			MouseGrid grid = new MouseGrid();
			grid.SetBounds(0, 0, 500, 300);
			grid.DataSource = Items();
			using (Show(grid))
			{
				int presses = 0;
				grid.MouseDown += delegate { presses++; };
				Rectangle cell = grid.GetCellBounds(0, 0);
				// A point five pixels above the first cell, at its right edge, lands on the column
				// border in the header, as the hit test confirms before the press is sent.
				Point border = new Point(cell.Right - 1, cell.Top - 5);
				Assert.Equal(DataGrid.HitTestType.ColumnResize, grid.HitTest(border).Type);

				// The press on the border raises no MouseDown event, while the following press
				// inside a cell raises exactly one.
				grid.Press(border);
				Assert.Equal(0, presses);
				grid.Hover(grid.Cell(0, 0));
				grid.Press(grid.Cell(0, 0));
				Assert.Equal(1, presses);
			}
		}

		[Fact]
		public void NoActiveCellColumnEditSelectsOnlyTheEditedRow()
		{
			// A plain DataGrid with a single DataGridNoActiveCellColumn mapped to Name tests that
			// column by itself, outside AutoGrid.
			DataGrid grid = new DataGrid();
			grid.SetBounds(0, 0, 400, 200);
			DataGridTableStyle style = new DataGridTableStyle();
			style.MappingName = "Items";
			DataGridNoActiveCellColumn name = new DataGridNoActiveCellColumn();
			name.MappingName = "Name";
			style.GridColumnStyles.Add(name);
			grid.TableStyles.Add(style);
			grid.DataSource = Items();
			using (Show(grid))
			{
				// Moving the current cell selects the new row and clears the old one, so only the
				// edited row stays selected.
				grid.CurrentCell = new DataGridCell(1, 0);
				Assert.True(grid.IsSelected(1));
				grid.CurrentCell = new DataGridCell(2, 0);
				Assert.False(grid.IsSelected(1));
				Assert.True(grid.IsSelected(2));
			}
		}

		static ListViewItem Row(string name, string bids, string ends)
		{
			return new ListViewItem(new string[] { name, bids, ends });
		}

		/// <summary>
		/// Reads the first-column text of the items in their current display order.
		/// </summary>
		static string[] Names(ListView list)
		{
			string[] names = new string[list.Items.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = list.Items[i].Text;
			return names;
		}

		[Fact]
		public void ListViewSortsByTypedColumn()
		{
			ListView list = new ListView();
			list.View = View.Details;
			list.Columns.Add(new TypedColumnHeader("Item", 100, HorizontalAlignment.Left, typeof(string)));
			list.Columns.Add(new TypedColumnHeader("Bids", 100, HorizontalAlignment.Right, typeof(double)));
			// Text order and numeric order differ here. As text, "9" sorts after "10" and "100";
			// as a double it comes first, which gives Chair, lamp, desk when ascending.
			list.Items.AddRange(new ListViewItem[] { Row("lamp", "10", "2026-12-24"), Row("Chair", "9", "2026-12-20"), Row("desk", "100", "2027-01-02") });
			ListViewItemSorter sorter = new ListViewItemSorter();
			list.ListViewItemSorter = sorter;
			using (Show(list))
			{
				// SortColumn, DataType and Order are set before each call to Sort, as the example
				// form's column click does.
				sorter.SortColumn = 1;
				sorter.DataType = ((TypedColumnHeader)list.Columns[1]).DataType;
				sorter.Order = SortOrder.Ascending;
				list.Sort();
				Assert.Equal(new[] { "Chair", "lamp", "desk" }, Names(list));
				sorter.Order = SortOrder.Descending;
				list.Sort();
				Assert.Equal(new[] { "desk", "lamp", "Chair" }, Names(list));
			}
		}

		[Fact]
		public void ListViewItemSorterComparesByDataTypeAndOrder()
		{
			// Compare depends only on the sorter's fields, so it works without a list. With the
			// default order it returns 0 for any pair. With Ascending it compares the column 0
			// text without regard to case. Column 1 compares as text until DataType is set to
			// double. The two date strings, which order the other way as text, compare as dates
			// once DataType is DateTime, and Descending reverses the sign.
			ListViewItemSorter sorter = new ListViewItemSorter();
			ListViewItem lamp = Row("lamp", "10", "2026-12-24"), chair = Row("Chair", "9", "2026-2-1");
			Assert.Equal(0, sorter.Compare(lamp, chair));
			sorter.Order = SortOrder.Ascending;
			Assert.True(sorter.Compare(lamp, chair) > 0);
			Assert.True(sorter.Compare(Row("LAMP", "", ""), lamp) == 0);
			sorter.SortColumn = 1;
			Assert.True(sorter.Compare(lamp, chair) < 0);
			sorter.DataType = typeof(double);
			Assert.True(sorter.Compare(lamp, chair) > 0);
			sorter.DataType = typeof(DateTime);
			sorter.SortColumn = 2;
			Assert.True(sorter.Compare(lamp, chair) > 0);
			sorter.Order = SortOrder.Descending;
			Assert.True(sorter.Compare(lamp, chair) < 0);
		}

		[Fact]
		public void PersistWindowStateSavesPlacementOnCloseAndRestoresOnLoad()
		{
			// A fresh key under the current user for each run keeps runs apart, and the finally
			// block removes it even when an assertion fails. Passing false stops DeleteSubKeyTree
			// from throwing if the key was never created.
			string path = @"Software\CertesTests\" + Guid.NewGuid().ToString("N");
			try
			{
				using (Form form = new Form())
				{
					// The component is not kept in a variable; the handlers it attached to the
					// form's events keep it reachable.
					new PersistWindowState(form, path);
					form.Show();
					// The bounds are set after Show and the messages pumped, so the Move and
					// Resize handlers record them while the window is Normal, before Close writes
					// them.
					form.SetBounds(40, 50, 320, 240);
					Application.DoEvents();
					form.Close();
				}
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
				{
					// The values come back as the ints that were written, with WindowState stored
					// as its integer value.
					Assert.Equal(new object[] { 40, 50, 320, 240, (int)FormWindowState.Normal },
						new[] { key.GetValue("Left"), key.GetValue("Top"), key.GetValue("Width"), key.GetValue("Height"), key.GetValue("WindowState") });
				}
				// A second form with the same path must open at the saved bounds, because its Load
				// runs during Show and applies them.
				using (Form form = new Form())
				{
					new PersistWindowState(form, path);
					form.Show();
					Assert.Equal(new Rectangle(40, 50, 320, 240), form.Bounds);
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(path, false);
			}
		}

		static string[] ToolTips(ToolBar toolBar)
		{
			string[] tips = new string[toolBar.Buttons.Count];
			for (int i = 0; i < tips.Length; i++)
				tips[i] = toolBar.Buttons[i].ToolTipText;
			return tips;
		}

		/// <summary>
		/// Sends a button click through ToolBar's protected OnButtonClick, as a real click on that
		/// button would.
		/// </summary>
		static void Click(ToolBar toolBar, int index)
		{
			Raise(toolBar, typeof(ToolBar), "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons[index]));
		}

		[Fact]
		public void RichTextBoxExToolBarAndHotKeysFormatSelection()
		{
			RichTextBoxEx editor = new RichTextBoxEx();
			editor.SetBounds(0, 0, 500, 300);
			using (Show(editor))
			{
				// The editor builds its own ToolBarEx. The empty tips are the four separators,
				// which puts Cut at index 1, Paste at 3, Bold at 5 and Align Center at 10, and
				// leaves 12 of the 16 buttons with images.
				ToolBarEx toolBar = Find<ToolBarEx>(editor);
				Assert.Equal(new[] { "", "Cut", "Copy", "Paste", "", "Bold", "Italic", "Underline", "", "Align Left", "Align Center",
					"Align Right", "", "Bulleted List", "Decrease Indent", "Increase Indent" }, ToolTips(toolBar));
				Assert.Equal(12, toolBar.ImageList.Images.Count);
				// A width above zero shows that the buttons were laid out on the shown form.
				Assert.True(toolBar.Buttons[1].Rectangle.Width > 0);

				RichTextBox box = editor.TextBox;
				box.Text = "hello world";
				box.Select(6, 5);
				// Bold toggles on the selection: the first click sets it and the second clears it.
				// Italic and Underline then combine rather than replace each other.
				Click(toolBar, 5);
				Assert.True(box.SelectionFont.Bold);
				Click(toolBar, 5);
				Assert.False(box.SelectionFont.Bold);
				Click(toolBar, 6);
				Click(toolBar, 7);
				Assert.Equal(FontStyle.Italic | FontStyle.Underline, box.SelectionFont.Style);
				Click(toolBar, 10);
				Assert.Equal(HorizontalAlignment.Center, box.SelectionAlignment);

				// Ctrl-B arrives through KeyUp on the inner box; it both bolds the selection and
				// marks the editor dirty. Ctrl-U clears the underline set from the toolbar, so the
				// hot keys toggle as well.
				editor.IsDirty = false;
				Raise(box, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.B));
				Assert.True(box.SelectionFont.Bold);
				Assert.True(editor.IsDirty);
				Raise(box, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.U));
				Assert.False(box.SelectionFont.Underline);
				// Bolding a selection that includes text in another font must keep each run's
				// size, so the word set to 14 points still reads 14 points afterwards.
				box.SelectionFont = new Font("Courier New", 14f);
				box.Select(0, 11);
				Raise(box, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.B));
				box.Select(6, 5);
				Assert.Equal(14f, box.SelectionFont.Size);

				// Cut removes the selected word, and Paste puts it back at the caret, so the text
				// starts with the original again.
				Click(toolBar, 1);
				Assert.Equal("hello ", box.Text);
				Click(toolBar, 3);
				Assert.StartsWith("hello world", box.Text);
			}
		}

		[Fact]
		public void ToolBarExOrdersByPriorityAndRemovesImages()
		{
			// Buttons end up ordered by their priority rather than by the order they were added: n
			// at -5 comes first and c at 30 comes last. Reusing the key "a", or adding a second
			// separator at the already used priority 20, is refused with false.
			ToolBarEx toolBar = new ToolBarEx();
			Bitmap image = new Bitmap(16, 16);
			Assert.True(toolBar.AddToolBarButton(ToolBarEx.CreateNewToolBarButton("c", null), image, Color.White, "c", 30));
			Assert.True(toolBar.AddToolBarButton(ToolBarEx.CreateNewToolBarButton("a", null), image, Color.White, "a", 10));
			Assert.True(toolBar.AddToolBarButtonSeparator(20));
			Assert.True(toolBar.AddToolBarButton(ToolBarEx.CreateNewToolBarButton("n", null), null, Color.White, "n", -5));
			Assert.False(toolBar.AddToolBarButton(ToolBarEx.CreateNewToolBarButton("x", null), image, Color.White, "a", 40));
			Assert.False(toolBar.AddToolBarButtonSeparator(20));
			string[] texts = new string[toolBar.Buttons.Count];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = toolBar.Buttons[i].Text;
			Assert.Equal(new[] { "n", "", "a", "", "c" }, texts);

			// Buttons are found by the key given when they were added, and an unknown key gives
			// null.
			toolBar.DisableToolBarButton("a");
			Assert.False(toolBar.GetToolBarButton("a").Enabled);
			toolBar.EnableToolBarButton("a");
			Assert.True(toolBar.GetToolBarButton("a").Enabled);
			Assert.Null(toolBar.GetToolBarButton("z"));

			// Images are indexed in the order they were added, c then a, and n added none.
			// Removing c returns that same button, drops its image and moves a's index from 1 to
			// 0. Four of the five buttons remain, and the removed button can be added again under
			// its old key.
			ToolBarButton c = toolBar.GetToolBarButton("c");
			Assert.Equal(0, c.ImageIndex);
			Assert.Equal(1, toolBar.GetToolBarButton("a").ImageIndex);
			Assert.Same(c, toolBar.RemoveToolBarButton("c"));
			Assert.Single(toolBar.ImageList.Images);
			Assert.Equal(0, toolBar.GetToolBarButton("a").ImageIndex);
			Assert.Equal(4, toolBar.Buttons.Count);
			Assert.True(toolBar.AddToolBarButton(c, null, Color.White, "c", 30));
		}

		[Fact]
		public void WebBrowserExBuildsNavigationPartsAndSwitchesCursor()
		{
			// With these flags the panel builds a toolbar whose last button reads Full Browser, a
			// Location label, a 24-pixel working image in its second child and a 20-pixel go image
			// in its third.
			WebBrowserEx browser = new WebBrowserEx(true, true);
			browser.SetBounds(0, 0, 500, 300);
			using (Show(browser))
			{
				ToolBarEx toolBar = Find<ToolBarEx>(browser);
				Assert.Equal(new[] { "", "Back", "Forward", "Stop", "Refresh", "Open in Full Browser" }, ToolTips(toolBar));
				Assert.Equal("Full Browser", toolBar.Buttons[5].Text);
				Assert.Equal("Location", Find<Label>(browser).Text);
				PictureBox working = Find<PictureBox>(browser.Controls[1]);
				PictureBox go = Find<PictureBox>(browser.Controls[2]);
				Assert.Equal(new Size(24, 24), working.Image.Size);
				Assert.Equal(new Size(20, 20), go.Image.Size);
				// Before any page has loaded, LocationURL and Cookies are null.
				Assert.Null(browser.LocationURL);
				Assert.Null(browser.Cookies);

				// Pages do not load here, so the address bar is only seen to take the key and click.
				TextBox address = Find<TextBox>(browser);
				address.Text = " http://localhost/ ";
				Raise(address, typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Return));
				Raise(go, typeof(Control), "OnClick", EventArgs.Empty);
				Assert.Equal(" http://localhost/ ", address.Text);

				// BeforeNavigate switches the working image and sets the wait cursor.
				// DocumentComplete with a null argument leaves the wait cursor in place.
				Image idle = working.Image;
				browser.WebBrowser_BeforeNavigate(browser.Browser, null);
				Assert.Equal(Cursors.WaitCursor, browser.Cursor);
				Assert.NotSame(idle, working.Image);
				browser.WebBrowser_DocumentComplete(browser.Browser, null);
				Assert.Equal(Cursors.WaitCursor, browser.Cursor);
			}
		}

		[Fact]
		public void Form1OpensWithBrowserControlPlaced()
		{
			// The browser control is the form's first child. Its bounds and the client size must
			// match what the form's setup assigns, and the form must show without error.
			using (Form1 form = new Form1())
			{
				Control browser = form.Controls[0];
				Assert.IsType<AxSHDocVw.AxWebBrowser>(browser);
				Assert.Equal(new Size(292, 271), form.ClientSize);
				Assert.Equal(new Rectangle(128, 120, 300, 150), browser.Bounds);
				form.Show();
				Application.DoEvents();
				Assert.True(form.Visible);
				Assert.Equal("Form1", form.Text);
			}
		}
	}
}
