using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// The grid every page is built from.
    /// </summary>
    public class CustomDataGridView : DataGridView
    {
        /// <summary>
        /// Fits the columns to their contents again, after binding and after cells are edited.
        /// </summary>
        public void ForceResize()
        {
            AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            Invalidate();
        }
    }
}
