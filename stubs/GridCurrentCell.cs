// Stand-in for the grid library that src/ imports, written from the program's calls.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridSetCurrentCellOptions
    {
        None
    }

    /// <summary>
    /// The cell with the focus frame, and the edit box that typing opens over it.
    /// </summary>
    public class GridCurrentCell
    {
        private readonly TextBox m_editBox = new TextBox();

        internal GridCurrentCell(GridControl grid)
        {
            Grid = grid;
            RowIndex = 1;
            ColIndex = 1;
            m_editBox.Visible = false;
            m_editBox.BorderStyle = BorderStyle.None;
            m_editBox.KeyDown += delegate(object sender, KeyEventArgs e) { grid.ProcessCellKey(e); };
            grid.Controls.Add(m_editBox);
        }

        public GridControl Grid { get; private set; }
        public int RowIndex { get; private set; }
        public int ColIndex { get; private set; }
        public bool IsEditing { get; private set; }

        /// <summary>
        /// The stand-in has no validation rules: every text is valid.
        /// </summary>
        public bool IsValid
        {
            get { return true; }
        }

        public GridRangeInfo RangeInfo
        {
            get { return GridRangeInfo.Cell(RowIndex, ColIndex); }
        }

        /// <summary>
        /// True when the whole cell is painted inside the grid's client area.
        /// </summary>
        public bool IsVisible
        {
            get { return Grid.IsCellVisible(RowIndex, ColIndex); }
        }

        internal void BeginEdit(char key)
        {
            GridStyleInfo style = Grid[RowIndex, ColIndex];
            if (IsEditing || style.ReadOnly || !style.Enabled)
                return;
            IsEditing = true;
            m_editBox.Bounds = Grid.CellBounds(RowIndex, ColIndex);
            m_editBox.Text = key.ToString();
            m_editBox.Visible = true;
            m_editBox.Focus();
            m_editBox.SelectionStart = m_editBox.Text.Length;
        }

        /// <summary>
        /// Writes the edit box's text into the cell; the edit stays open.
        /// </summary>
        public void ConfirmChanges()
        {
            if (IsEditing)
                Grid[RowIndex, ColIndex].Text = m_editBox.Text;
        }

        public void EndEdit()
        {
            ConfirmChanges();
            CancelEdit();
        }

        internal void CancelEdit()
        {
            if (!IsEditing)
                return;
            IsEditing = false;
            m_editBox.Visible = false;
            Grid.Focus();
            Grid.Invalidate();
        }

        public void MoveUp(int rows)
        {
            MoveTo(RowIndex - rows, ColIndex, GridSetCurrentCellOptions.None, true);
        }

        public void MoveDown(int rows)
        {
            MoveTo(RowIndex + rows, ColIndex, GridSetCurrentCellOptions.None, true);
        }

        public void MoveLeft(int cols)
        {
            MoveTo(RowIndex, ColIndex - cols, GridSetCurrentCellOptions.None, true);
        }

        public void MoveRight(int cols)
        {
            MoveTo(RowIndex, ColIndex + cols, GridSetCurrentCellOptions.None, true);
        }

        /// <summary>
        /// Refuses, returning false, a cell outside the grid's data cells, not Enabled, or in a
        /// hidden row or column; else ends any edit and makes the cell current.
        /// </summary>
        public bool MoveTo(int row, int col, GridSetCurrentCellOptions options, bool scrollInView)
        {
            if (row < 1 || row > Grid.RowCount || col < 1 || col > Grid.ColCount
                || !Grid[row, col].Enabled || Grid.Model.HideRows[row] || Grid.Model.HideCols[col])
                return false;
            EndEdit();
            RowIndex = row;
            ColIndex = col;
            if (scrollInView)
                ScrollInView();
            Grid.Invalidate();
            return true;
        }

        public void ScrollInView()
        {
            Grid.ScrollCellInView(RowIndex, ColIndex);
        }
    }
}
