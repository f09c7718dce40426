// Stand-in for the grid library that src/ imports, written from the program's calls.
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Holds the style of every cell that has been asked for, and the hidden rows and columns.
    /// </summary>
    public class GridModel
    {
        private readonly Dictionary<long, GridStyleInfo> m_cells = new Dictionary<long, GridStyleInfo>();

        internal GridModel()
        {
            HideRows = new GridHiddenLines();
            HideCols = new GridHiddenLines();
        }

        public GridHiddenLines HideRows { get; private set; }
        public GridHiddenLines HideCols { get; private set; }

        public GridStyleInfo this[int row, int col]
        {
            get
            {
                long key = ((long)row << 32) | (uint)col;
                GridStyleInfo style;
                if (!m_cells.TryGetValue(key, out style))
                {
                    style = new GridStyleInfo();
                    m_cells.Add(key, style);
                }
                return style;
            }
        }

        /// <summary>
        /// The styles of the range's cells, row by row.
        /// </summary>
        public GridStyleInfo[] GetCellsInfo(GridRangeInfo range)
        {
            List<GridStyleInfo> styles = new List<GridStyleInfo>();
            for (int row = range.Top; row <= range.Bottom; row++)
            {
                for (int col = range.Left; col <= range.Right; col++)
                {
                    styles.Add(this[row, col]);
                }
            }
            return styles.ToArray();
        }
    }

    /// <summary>
    /// A hidden flag for each row or column index; none is hidden unless set.
    /// </summary>
    public class GridHiddenLines
    {
        private readonly HashSet<int> m_hidden = new HashSet<int>();

        public bool this[int index]
        {
            get { return m_hidden.Contains(index); }
            set
            {
                if (value)
                    m_hidden.Add(index);
                else
                    m_hidden.Remove(index);
            }
        }
    }

    public class GridStyleInfo
    {
        internal GridStyleInfo()
        {
            Text = "";
            Enabled = true;
        }

        public string Text { get; set; }
        public bool ReadOnly { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// Null for a plain text cell.
        /// </summary>
        public object CellModel { get; set; }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Text); }
        }
    }

    /// <summary>
    /// Makes a cell a push button: it is painted as a button and its text as the caption.
    /// </summary>
    public class GridPushButtonCellModel
    {
    }
}
