using System;
using System.Linq;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// The grid every page is built from.
    /// </summary>
    public class CustomDataGridView : DataGridView
    {
        /// <summary>
        /// The pages look columns up by names whose case differs from the bound table's (for example
        /// "dtmfAccessId" for DTMFAccessID). The .NET grid ignores case there; Mono's does not, so the
        /// lookup of this grid ignores case itself.
        /// </summary>
        public new ColumnLookup Columns
        {
            get { return new ColumnLookup(base.Columns); }
        }

        /// <summary>
        /// Fits the columns to their contents again, after binding and after cells are edited.
        /// </summary>
        public void ForceResize()
        {
            AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            Invalidate();
        }

        /// <summary>
        /// The grid's columns, found by name without regard to case.
        /// </summary>
        public class ColumnLookup
        {
            private readonly DataGridViewColumnCollection _columns;

            internal ColumnLookup(DataGridViewColumnCollection pColumns)
            {
                _columns = pColumns;
            }

            public int Count
            {
                get { return _columns.Count; }
            }

            public DataGridViewColumn this[string columnName]
            {
                get { return _columns.Cast<DataGridViewColumn>().FirstOrDefault(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase)); }
            }
        }
    }
}
