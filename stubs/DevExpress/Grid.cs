// Stand-in for the DevExpress grid that 004_CaldeVan calls; DevExpress can't be had here.
// GridControl shows its DataSource through its main GridView in a read-only DataGridView:
// hidden columns left out, headers from Caption, rows ordered by the grouped columns, then the
// sorted ones by SortIndex.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    public enum ColumnSortMode { Default, Value, DisplayText }

    public class ViewCollection : List<BaseView>
    {
    }

    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;

        public GridControl()
        {
            // The grid is always read-only, with no add or delete rows; OptionsBehavior.Editable,
            // AllowAddRows and AllowDeleteRows are stored but never read, whereas in DevExpress
            // they decide whether the view can be edited.
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells,
            };
            Controls.Add(Grid);
        }

        internal DataGridView Grid { get; }

        public BaseView MainView { get; set; }

        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                (MainView as GridView)?.Populate();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.Data;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;

    public class GridColumn
    {
        private readonly GridView view;
        private ColumnSortOrder sortOrder;
        private int sortIndex = -1;
        private int groupIndex = -1;
        private bool visible = true;
        private string caption;
        private RepositoryItemRichTextEdit columnEdit;

        internal GridColumn(GridView view, string fieldName)
        {
            this.view = view;
            FieldName = fieldName;
        }

        internal string FieldName { get; }

        /// <summary>
        /// SortMode is ignored: rows always sort by raw cell value through
        /// Comparer&lt;object&gt;.Default, where DevExpress sorts by display text for
        /// ColumnSortMode.DisplayText.
        /// </summary>
        public ColumnSortMode SortMode { get; set; }
        public ColumnSortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; view.Refresh(); } }
        public int SortIndex { get { return sortIndex; } set { sortIndex = value; view.Refresh(); } }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; view.Refresh(); } }
        public bool Visible { get { return visible; } set { visible = value; view.Refresh(); } }
        public string Caption { get { return caption ?? FieldName; } set { caption = value; view.Refresh(); } }
        public RepositoryItemRichTextEdit ColumnEdit { get { return columnEdit; } set { columnEdit = value; view.Refresh(); } }

        internal bool FitsContent { get; private set; }

        /// <summary>
        /// In DevExpress BestFit resizes the column once to its content; here it makes the column
        /// keep auto-sizing to all cells on every later refresh.
        /// </summary>
        public void BestFit()
        {
            FitsContent = true;
            view.Refresh();
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(column => column.FieldName == fieldName); }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;

    public class GridOptionsView
    {
        /// <summary>
        /// AllowCellMerge and ShowGroupPanel are stored only: this stub never merges equal cells or
        /// shows a group panel, as DevExpress does.
        /// </summary>
        public bool AllowCellMerge { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool Editable { get; set; } = true;
        /// <summary>
        /// Grouped columns only order the rows here and no group rows are drawn, so this flag has
        /// no effect, unlike DevExpress, where it expands every group row.
        /// </summary>
        public bool AutoExpandAllGroups { get; set; }
    }

    public class GridView : BaseView, ISupportInitialize
    {
        private int sortLock;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        public void BeginInit() { }
        public void EndInit() { }

        public void ClearGrouping()
        {
            BeginSort();
            foreach (GridColumn column in Columns)
                column.GroupIndex = -1;
            EndSort();
        }

        public void BeginSort()
        {
            sortLock++;
        }

        public void EndSort()
        {
            sortLock--;
            Refresh();
        }

        private DataTable Table
        {
            get
            {
                object source = GridControl?.DataSource;
                return source as DataTable ?? (source as DataView)?.Table;
            }
        }

        /// <summary>Adds a column for each field of a new data source that has none yet.</summary>
        internal void Populate()
        {
            DataTable table = Table;
            if (table != null)
            {
                foreach (DataColumn field in table.Columns)
                {
                    if (Columns[field.ColumnName] == null)
                        Columns.Add(new GridColumn(this, field.ColumnName));
                }
            }
            Refresh();
        }

        /// <summary>Fills the grid with the visible columns and the rows in sort order.</summary>
        internal void Refresh()
        {
            if (sortLock > 0 || GridControl == null || GridControl.MainView != this)
                return;
            DataTable table = Table;
            DataGridView grid = GridControl.Grid;
            grid.Rows.Clear();
            grid.Columns.Clear();
            if (table == null)
                return;

            List<GridColumn> shown = Columns.Where(c => c.Visible && table.Columns.Contains(c.FieldName)).ToList();
            foreach (GridColumn column in shown)
            {
                grid.Columns.Add(column.FieldName, column.Caption);
                if (column.FitsContent)
                    grid.Columns[column.FieldName].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            if (grid.Columns.Count > 0)
                grid.Columns[grid.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            IEnumerable<DataRow> rows = table.Rows.Cast<DataRow>();
            List<GridColumn> sorted = Columns
                .Where(c => table.Columns.Contains(c.FieldName) && (c.GroupIndex >= 0 || c.SortOrder != ColumnSortOrder.None))
                .OrderBy(c => c.GroupIndex >= 0 ? 0 : 1)
                .ThenBy(c => c.GroupIndex >= 0 ? c.GroupIndex : c.SortIndex < 0 ? int.MaxValue : c.SortIndex)
                .ToList();
            IOrderedEnumerable<DataRow> ordered = null;
            foreach (GridColumn column in sorted)
            {
                Func<DataRow, object> key = row => row[column.FieldName];
                bool descending = column.SortOrder == ColumnSortOrder.Descending;
                if (ordered == null)
                    ordered = descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default);
                else
                    ordered = descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default);
            }

            foreach (DataRow row in ordered ?? rows)
            {
                grid.Rows.Add(shown.Select(c => c.ColumnEdit != null ? c.ColumnEdit.Display(row[c.FieldName]) : row[c.FieldName]).ToArray());
            }
        }
    }
}
