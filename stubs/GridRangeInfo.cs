// Stand-in for the grid library that src/ imports, written from the program's calls.
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A rectangle of cells, Top to Bottom and Left to Right inclusive.
    /// </summary>
    public class GridRangeInfo
    {
        private GridRangeInfo(int top, int left, int bottom, int right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        public int Top { get; private set; }
        public int Left { get; private set; }
        public int Bottom { get; private set; }
        public int Right { get; private set; }

        public bool IsEmpty
        {
            get { return Bottom < Top || Right < Left; }
        }

        public static GridRangeInfo Cell(int row, int col)
        {
            return new GridRangeInfo(row, col, row, col);
        }

        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo(top, left, bottom, right);
        }

        public GridRangeInfo OffsetRange(int rows, int cols)
        {
            return new GridRangeInfo(Top + rows, Left + cols, Bottom + rows, Right + cols);
        }

        public bool Contains(GridRangeInfo range)
        {
            return range.Top >= Top && range.Bottom <= Bottom && range.Left >= Left && range.Right <= Right;
        }
    }

    /// <summary>
    /// The selected ranges of a grid, painted shaded.
    /// </summary>
    public class GridSelections
    {
        private readonly GridControl m_grid;
        private readonly List<GridRangeInfo> m_ranges = new List<GridRangeInfo>();

        internal GridSelections(GridControl grid)
        {
            m_grid = grid;
        }

        public int Count
        {
            get { return m_ranges.Count; }
        }

        public IList<GridRangeInfo> Ranges
        {
            get { return m_ranges.AsReadOnly(); }
        }

        public void Clear()
        {
            m_ranges.Clear();
            m_grid.Invalidate();
        }

        public void Add(GridRangeInfo range)
        {
            m_ranges.Add(range);
            m_grid.Invalidate();
        }
    }
}
