/*
 * Extends the data grid so its non-checkbox columns stretch to fill the visible width in
 * proportion to per-column weights, each at least MinimumColumnWidth wide. Every data binding
 * entry point first makes sure a table style exists for the bound list, because the layout code
 * can only size columns through that style. Mouse handling shows a cell's text as a tooltip when
 * the pointer enters a new cell, selects whole rows, and flips bool cells on a click. It also
 * keeps resize gestures from reaching the base grid, so widths come only from OnLayout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Certes.Windows.Forms
{
    public class AutoGrid : DataGrid
    {
        private const int MINIMUM_COLUMN_WIDTH_DEFAULT = 30;
        /// <summary>
        /// Set while EnsureTableStyleExists runs, so that a nested call made during its work
        /// returns at once instead of recursing.
        /// </summary>
        private bool inEnsureTableStyleExists;
        /// <summary>
        /// Row and column of the cell the tooltip currently describes; -1 means no cell yet, so the
        /// first cell entered always counts as new.
        /// </summary>
        private int m_HitRow;
        private int m_HitCol;
        private ToolTip m_ToolTip;
        private DateTime m_GridMouseDownTime;

        /// <summary>
        /// Weights are keyed by column position in the current table style's column list; a weight
        /// of 3 makes that column take three shares of the spare width. Hashtable.Add throws if the
        /// same index is given twice, and bool columns ignore any weight.
        /// </summary>
        public void SpecifyRelativeColumnWidth(int index , int relativeWidth)
        {
            m_htColWidths.Add(index , relativeWidth);
        }


        public AutoGrid()
        {
            // Remove row headers by default.
            RowHeadersVisible = false;
            // Navigating into a related table changes the bound list, so the handler creates a
            // style for it and runs the width layout again.
            Navigate += new NavigateEventHandler(OnNavigate);
            //intialize varibales used for mouse hit test
            m_HitRow = -1;
            m_HitCol = -1;
            //create and set the timer for the tool tip popup
            m_ToolTip= new ToolTip();
            // The tooltip waits one second (1000 ms) before showing.
            m_ToolTip.InitialDelay = 1000;
            //setup the mouse event handler
            MouseMove += new MouseEventHandler(HandleMouseMove);
        }
        
        //handles the mouse move event
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            //creat a hit test object to check if curser is over valid cell
            DataGrid.HitTestInfo testInfo;
            // Only moving into a different cell changes the tooltip, so moving within a cell
            // leaves it alone. Leaving the cell area keeps the last remembered cell, so coming
            // back to that same cell does not set the text again.
            testInfo = this.HitTest(new Point(e.X, e.Y));
            //determine if mouse is over a cell
            if( testInfo.Type  == DataGrid.HitTestType.Cell )
            {
                ////the mouse cursor has moved over a new cell so must update tooltip
                if( testInfo.Row != m_HitRow || testInfo.Column != m_HitCol  )
                {
                    //save the location of the current mouse pos
                    m_HitRow = testInfo.Row;
                    m_HitCol = testInfo.Column;
                    //deactivate the tooltip for this cell if already active
                    if( m_ToolTip != null && m_ToolTip.Active )
                    {
                        // Turning the tooltip off, then on again after SetToolTip, makes the new
                        // text appear for the new cell.
                        m_ToolTip.Active = false;
                    }
                    //set the tool tip to the contents of the cell, makes new tooltip appear
                    try
                    {
                        // An IndexOutOfRangeException from reading the cell is caught below and
                        // only deactivates the tooltip; an empty cell gives an empty tooltip.
                        m_ToolTip.SetToolTip(this, Convert.ToString(this[m_HitRow, m_HitCol]) );
                        //activate the tooltip for display
                        m_ToolTip.Active = true;
                    }
                    catch(IndexOutOfRangeException ex)
                    {
                        //index out of range can become of multiple headers causing invalid hit tests
                        m_ToolTip.Active = false;
                    }
                }
            } 
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on a column or row resize border is withheld from the base grid, so dragging
            // a border never resizes anything.
            if(!ResizingColumn(e))
            {
                base.OnMouseDown(e);
            }
            m_GridMouseDownTime = System.DateTime.Now;
            
            DataGrid.HitTestInfo testInfo;
            testInfo = this.HitTest(new Point(e.X, e.Y));
            if( testInfo.Type != DataGrid.HitTestType.Cell )
            {
                return;
            }
            // Selects the row under the pointer.
            Select(testInfo.Row);

            // The exact type test means only DataGridBoolColumn itself, not a subclass, gets the
            // toggle; an empty cell counts as false, so it becomes true.
            DataGridColumnStyle dgc = this.GetCurrentTableStyle().GridColumnStyles[testInfo.Column];
            if( dgc.GetType() == typeof(DataGridBoolColumn))
            {
                this[testInfo.Row , testInfo.Column] = !true.Equals(this[testInfo.Row, testInfo.Column]);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Skipping the base call over a resize border also keeps the base grid's handling,
            // including raising MouseMove and so running the tooltip handler, from happening
            // there.
            if(!ResizingColumn(e))
            {
                base.OnMouseMove(e);
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            // Whenever the current cell moves, by mouse or keyboard, the whole row containing it
            // is selected.
            int rowNumber = this.CurrentCell.RowNumber;
            Select(rowNumber);
        }

        /// <summary>
        /// Because the base method is not called, the grid's own double-click handling and any
        /// DoubleClick event subscribers never run.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
        }

        /// <summary>
        /// True when the point is over a column or row resize border, so the mouse overrides can
        /// skip the base grid.
        /// </summary>
        private bool ResizingColumn(MouseEventArgs e)
        {
            DataGrid.HitTestInfo testInfo;
            testInfo = this.HitTest(new Point(e.X, e.Y));
            switch(testInfo.Type)
            {
                case DataGrid.HitTestType.ColumnResize:
                case DataGrid.HitTestType.RowResize:
                    return true;
                default:
                    return false;
            }
        }

        private int BorderWidth
        {
            get
            {
                // Width of one border side; GetFullWidth subtracts it twice, once for each side.
                if (this.BorderStyle == BorderStyle.Fixed3D)
                {
                    return SystemInformation.Border3DSize.Width;
                }
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    return 2;
                }
                return 0;
            }
        }

        /// <summary>
        /// Declared without override, so these members hide the base ones: they run only when
        /// called through an AutoGrid reference, and each ensures a table style before binding.
        /// </summary>
        public string DataMember
        {
            get { return base.DataMember; }
            set
            {
                // The style is created before the base setter binds, using the current DataSource
                // with the new member.
                this.EnsureTableStyleExists(this.DataSource, value);
                base.DataMember = value;
            }
        }

        public object DataSource
        {
            get { return base.DataSource; }
            set
            {
                // Same as DataMember: the style is ensured for the new source with the current
                // member before the base binds it.
                this.EnsureTableStyleExists(value, this.DataMember);
                base.DataSource = value;
            }
        }

        /// <summary>
        /// The DefaultValue matches the field's initial value of 30, so the designer treats 30 as
        /// unchanged.
        /// </summary>
        [DefaultValue(MINIMUM_COLUMN_WIDTH_DEFAULT)]
        public int MinimumColumnWidth
        {
            get { return this.minimumColumnWidth; }
            set
            {
                if (this.minimumColumnWidth != value)
                {
                    this.minimumColumnWidth = value;
                    // PerformLayout runs OnLayout so the new floor is applied before listeners
                    // hear of the change; setting the same value again does nothing.
                    this.PerformLayout(this, "MinimumColumnWidth");
                    this.OnMinimumColumnWidthChanged(EventArgs.Empty);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same method on the same instance compares equal to the one
            // added, so this removes the subscription.
            if (disposing)
            {
                // Make sure we remove our event handlers.
                this.Navigate -= new NavigateEventHandler(this.OnNavigate);
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EnsureTableStyleExists(object dataSource, string dataMember)
        {
            if (this.inEnsureTableStyleExists)
            {
                return;
            }
            this.inEnsureTableStyleExists = true;
            try
            {
                // Nothing is done without a source, a binding context, or when the source is
                // DBNull. The source must resolve to a list, so that the cast of the binding
                // manager to CurrencyManager succeeds.
                if ((dataSource != null) && (this.BindingContext != null) && (dataSource != Convert.DBNull))
                {
                    CurrencyManager manager = (CurrencyManager)this.BindingContext[dataSource, dataMember];
                    if (manager != null)
                    {
                        string listName = this.GetListName(dataSource, manager);
                        // A new style is built from the currency manager only when none is
                        // registered under the list name; an existing style and its column styles
                        // are kept.
                        if (!this.TableStyles.Contains(listName))
                        {
                            DataGridTableStyle tableStyle = new DataGridTableStyle(manager);
                            tableStyle.MappingName = listName;
                            this.TableStyles.Add(tableStyle);
                        }
                        // The new style is named after the list, so the lookup below finds it.
                        DataGridTableStyle dataGridTableStyle = this.TableStyles[this.GetListName(dataSource, manager)];
                        for (int i = 0; i < dataGridTableStyle.GridColumnStyles.Count; i++)
                        {
                            DataGridColumnStyle columnStyle = dataGridTableStyle.GridColumnStyles[i];
                            // Every text box column's editing text box gets the grid's mouse-down
                            // handler, on new and existing styles alike.
                            if (columnStyle is DataGridTextBoxColumn)
                            {
                                ((DataGridTextBoxColumn)columnStyle).TextBox.MouseDown += new MouseEventHandler(this.TextBoxMouseDownHandler);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Cleared in finally, so an exception during the binding lookup does not leave
                // later calls returning early.
                this.inEnsureTableStyleExists = false;
            }
        }

        private void TextBoxMouseDownHandler(object sender, MouseEventArgs e)
        {
        }

        private DataGridTableStyle GetCurrentTableStyle()
        {
            DataGridTableStyle tableStyle = null;
            // Returns null when there is no source, no binding context or no style for the bound
            // list; OnLayout checks for that null.
            if ((this.DataSource != null) && (this.BindingContext != null))
            {
                string listName = this.GetListName(this.DataSource, (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember]);
                if (this.TableStyles.Contains(listName))
                {
                    tableStyle = this.TableStyles[listName];
                }
            }
            return tableStyle;
        }

        private int GetFullWidth(DataGridTableStyle tableStyle)
        {
            // Example: a 500-pixel-wide grid with a 2-pixel border on each side, a visible
            // 17-pixel vertical scroll bar and hidden row headers leaves 500 - 4 - 17 = 479 pixels
            // for columns.
            return ((((this.Width - (2 * this.BorderWidth)) - (this.VertScrollBar.Visible ? this.VertScrollBar.Width : 0)) - (tableStyle.RowHeadersVisible ? tableStyle.RowHeaderWidth : 0)));
        }

        private string GetListName(object dataSource, CurrencyManager listManager)
        {
            string listName = null;
            IList list = listManager.List;
            // Typed lists such as a DataView report their own name; other sources are named after
            // the type of the array or of the list they expose.
            if ((list != null) && (list is ITypedList))
            {
                listName = ((ITypedList)listManager.List).GetListName(null);
            }
            else
            {
                Type itemType = null;
                object ds = dataSource;
                // An array is named after its own type even if it also passes the IListSource
                // check; an IListSource is named after the list it returns.
                if (ds is Array)
                {
                    itemType = dataSource.GetType();
                }
                if (ds is IListSource)
                {
                    ds = ((IListSource)ds).GetList();
                }
                if ((ds is IList) && (itemType == null))
                {
                    itemType = ds.GetType();
                }
                if (itemType != null)
                {
                    listName = itemType.Name;
                }
            }
            // A source with no usable name maps to the empty string, so TableStyles lookups always
            // receive a non-null key.
            if (listName == null)
            {
                listName = string.Empty;
            }
            return listName;
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // A new binding context brings new binding managers, so the style is ensured before
            // the base grid reacts.
            this.EnsureTableStyleExists(this.DataSource, this.DataMember);
            base.OnBindingContextChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            DataGridTableStyle currentTableStyle = this.GetCurrentTableStyle();
            if (currentTableStyle != null)
            {
                int availableWidth = this.GetFullWidth(currentTableStyle);
                // Nothing is sized when borders, scroll bar and row headers already use up the
                // width.
                if (availableWidth > 0)
                {
                    bool vertScrollVisibleBeforeLayout;
                    do
                    {
                        // The loop repeats while resizing columns makes the vertical scroll bar
                        // appear or disappear, since that changes the width to share out.
                        vertScrollVisibleBeforeLayout = this.VertScrollBar.Visible;
                        int totalWeight = 0;
                        for (int i = 0; i < currentTableStyle.GridColumnStyles.Count; i++)
                        {
                            DataGridColumnStyle columnStyle = currentTableStyle.GridColumnStyles[i];
                            // Checkbox columns keep their own width and take it off the shared
                            // width; every other column adds its weight, or 1 when none was given.
                            if (columnStyle is DataGridBoolColumn)
                            {
                                availableWidth -= columnStyle.Width;
                            }
                            else if (m_htColWidths[i] != null)
                            {
                                totalWeight += (int)m_htColWidths[i];
                            }
                            else
                            {
                                totalWeight++;
                            }
                        }
                        if (totalWeight > 0)
                        {
                            // Example: 439 pixels over weights 1 and 2 gives 146 per share with 1
                            // left over. Shares are numbered across columns, and the first
                            // remainder shares get one extra pixel, so the first column gets 147
                            // and the second 146 + 146 = 292, which adds back to 439.
                            int columnWidth = availableWidth / totalWeight;
                            int widthRemainder = availableWidth % totalWeight;
                            int columnWeight = 1;
                            int cumeColumnWeight = 0;
                            bool refreshLayout = false;
                            for (int i = 0; i < currentTableStyle.GridColumnStyles.Count; i++)
                            {
                                DataGridColumnStyle columnStyle = currentTableStyle.GridColumnStyles[i];
                                if( columnStyle is DataGridBoolColumn)
                                {
                                    continue;
                                }
                                columnWeight = m_htColWidths[i] != null ? (int)m_htColWidths[i] : 1;
                                int newColumnWidth = 0;
                                for (int j = 0; j < columnWeight; j++)
                                {
                                    // Each share is raised to MinimumColumnWidth when smaller, so
                                    // with many columns the total can exceed the available width.
                                    newColumnWidth += ((cumeColumnWeight + j) < widthRemainder) ? Math.Max(columnWidth +1,this.MinimumColumnWidth) : Math.Max(columnWidth,this.MinimumColumnWidth);
                                }
                                // Widths are assigned only when they change, and only then is the
                                // base layout run again to account for them.
                                if (columnStyle.Width != newColumnWidth)
                                {
                                    columnStyle.Width = newColumnWidth;
                                    refreshLayout = true;
                                }

                                cumeColumnWeight += columnWeight;
                            }
                            if (refreshLayout)
                            {
                                base.OnLayout(levent);
                            }
                        }
                        // The width is measured afresh for the next pass, because checkbox widths
                        // were taken off it and the scroll bar may have changed.
                        availableWidth = this.GetFullWidth(currentTableStyle);
                    }
                    while (vertScrollVisibleBeforeLayout != this.VertScrollBar.Visible);
                }
            }
        }
        // Fires MinimumColumnWidthChanged event.
        protected virtual void OnMinimumColumnWidthChanged(EventArgs e)
        {
            // Handlers live in the control's Events list under the static
            // EventMinimumColumnWidthChanged key; with none subscribed, nothing happens.
            EventHandler handler = this.Events[EventMinimumColumnWidthChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnNavigate(object sender, NavigateEventArgs ne)
        {
            this.EnsureTableStyleExists(this.DataSource, this.DataMember);
            // OnLayout is called directly with empty layout arguments, outside the normal layout
            // pass.
            this.OnLayout(new LayoutEventArgs(null, null));
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            this.EnsureTableStyleExists(dataSource, dataMember);
            // Hides the base method like DataSource does; the style is ensured for the given pair
            // before the base binds both at once.
            base.SetDataBinding(dataSource, dataMember);
        }

        // Occurs when the value of the MinimumColumnWidth property has changed.
        public event EventHandler MinimumColumnWidthChanged
        {
            add
            {
                Events.AddHandler(EventMinimumColumnWidthChanged, value);
            }
            remove
            {
                Events.RemoveHandler(EventMinimumColumnWidthChanged, value);
            }
        }

        private int minimumColumnWidth = MINIMUM_COLUMN_WIDTH_DEFAULT;
        /// <summary>
        /// Column weights by column index; missing entries read back as null and count as weight 1.
        /// </summary>
        private Hashtable m_htColWidths = new Hashtable();
        private static readonly object EventMinimumColumnWidthChanged = new object();
    }
}
