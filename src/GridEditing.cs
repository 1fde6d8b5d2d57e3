using System.Data;
using System.Windows.Forms;

namespace VeldeRex
{
    /// <summary>
    /// Lets a user edit grids bound to a DataView or a DataTable as the screens expect on Mono's
    /// DataGridView as on .NET's: a row typed into the '*' row is kept, and a combo column bound to
    /// a lookup view shows its DisplayMember and stores its ValueMember.
    /// </summary>
    public static class GridEditing
    {
        public static void Attach(params DataGridView[] grids)
        {
            foreach (DataGridView grid in grids)
            {
                grid.MouseDown += new MouseEventHandler(Grid_MouseDown);
                grid.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
                grid.CellValueChanged += new DataGridViewCellEventHandler(Grid_CellValueChanged);
            }
        }

        /// <summary>
        /// A click into the '*' row first stores a blank row in the grid's table for the click to
        /// land on: Mono's own new-row handling, bound to a DataView, adds blank rows and loses what
        /// is typed. The '*' row is left out meanwhile, so that no current cell moves onto it.
        /// </summary>
        private static void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridView.HitTestInfo hit = grid.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.Cell || hit.RowIndex != grid.NewRowIndex) return;
            grid.AllowUserToAddRows = false;
            (grid.DataSource as DataTable ?? ((DataView)grid.DataSource).Table).Rows.Add();
            grid.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Shows a combo cell's stored ID as its lookup text; .NET's combo cell has done so already,
        /// and a text matches no ID.
        /// </summary>
        private static void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewComboBoxColumn column = ((DataGridView)sender).Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            if (column == null || column.DataSource == null || e.Value == null) return;
            foreach (DataRowView item in (DataView)column.DataSource)
            {
                if (item[column.ValueMember].ToString() == e.Value.ToString())
                {
                    e.Value = item[column.DisplayMember].ToString();
                    e.FormattingApplied = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Stores the ID of the entry picked in a combo cell where the grid stored its text, as
        /// Mono's combo cell does; .NET's stores the ID, which matches no text.
        /// </summary>
        private static void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridViewComboBoxColumn column = grid.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            if (column == null || column.DataSource == null || e.RowIndex < 0) return;
            foreach (DataRowView item in (DataView)column.DataSource)
            {
                if (item[column.DisplayMember].Equals(grid[e.ColumnIndex, e.RowIndex].Value))
                {
                    grid[e.ColumnIndex, e.RowIndex].Value = item[column.ValueMember];
                    return;
                }
            }
        }
    }
}
