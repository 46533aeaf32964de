// Stand-in for DevExpress's XtraGrid: a grid bound to a DataTable, its view and the view's columns.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control
    {
        private object _DataSource;
        private GridView _MainView;

        public object DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; Bind(); }
        }

        public GridView MainView
        {
            get { return _MainView; }
            set { _MainView = value; Bind(); }
        }

        private void Bind()
        {
            // Only a DataTable binds in this stub. Any other data source leaves the view with no
            // columns and no rows, whereas DevExpress's grid also binds lists and views.
            if (_MainView != null)
                _MainView.Bind(_DataSource as DataTable);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public Type ColumnType { get; internal set; }
        public bool Visible { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView
    {
        private DataView _Rows;
        private readonly List<GridColumn> _Columns = new List<GridColumn>();

        internal void Bind(DataTable table)
        {
            _Columns.Clear();
            _Rows = table == null ? null : table.DefaultView;
            if (table == null)
                return;
            foreach (DataColumn dc in table.Columns)
                _Columns.Add(new GridColumn { FieldName = dc.ColumnName, ColumnType = dc.DataType, Visible = true });
        }

        public IList<GridColumn> VisibleColumns
        {
            get { return _Columns.Where(c => c.Visible).ToList(); }
        }

        public int DataRowCount
        {
            get { return _Rows == null ? 0 : _Rows.Count; }
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return _Rows[rowHandle][column.FieldName];
        }
    }
}
