using System;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

namespace EnterKeyDemo.Tests
{
    /// <summary>
    /// Each test shows a Form1 as Program does, so that its Load attaches ExcelLikeNavigation,
    /// and presses keys where a real key press reaches the grid.
    /// </summary>
    public class NavigationTests : IDisposable
    {
        private readonly Form1 m_form = new Form1();
        private readonly GridControl m_grid;

        public NavigationTests()
        {
            m_form.Show();
            m_grid = (GridControl)m_form.Controls[0];
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        /// <summary>
        /// A key down on the focused control: the grid, or its edit box while editing.
        /// </summary>
        private void Press(Keys keys)
        {
            Control target = m_grid.CurrentCell.IsEditing ? m_grid.Controls[0] : m_grid;
            Invoke(target, "OnKeyDown", new KeyEventArgs(keys));
        }

        private void Type(char key)
        {
            Press((Keys)key);
            Invoke(m_grid, "OnKeyPress", new KeyPressEventArgs(key));
        }

        private static void Invoke(Control target, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { e });
        }

        private void MoveTo(int row, int col)
        {
            Assert.True(m_grid.CurrentCell.MoveTo(row, col, GridSetCurrentCellOptions.None, false));
        }

        private void AssertCurrent(int row, int col)
        {
            Assert.Equal(new[] { row, col }, new[] { m_grid.CurrentCell.RowIndex, m_grid.CurrentCell.ColIndex });
        }

        private void AssertSelection(int top, int left, int bottom, int right)
        {
            Assert.Equal(1, m_grid.Selections.Count);
            GridRangeInfo range = m_grid.Selections.Ranges[0];
            Assert.Equal(new[] { top, left, bottom, right }, new[] { range.Top, range.Left, range.Bottom, range.Right });
        }

        [Fact]
        public void Start_LoadAttachesNavigation()
        {
            Press(Keys.Shift | Keys.Down);

            AssertSelection(1, 1, 2, 1);
        }

        [Fact]
        public void TypingThenEnter_PutsTheValueInTheCell()
        {
            Type('5');
            Assert.True(m_grid.CurrentCell.IsEditing);
            Press(Keys.Enter);

            Assert.False(m_grid.CurrentCell.IsEditing);
            Assert.Equal("5", m_grid[1, 1].Text);
        }

        [Fact]
        public void ArrowAlone_MovesOneCellAndClearsTheSelection()
        {
            Press(Keys.Shift | Keys.Down);
            Press(Keys.Right);

            AssertCurrent(2, 2);
            Assert.Equal(0, m_grid.Selections.Count);
        }

        [Fact]
        public void ShiftArrow_GrowsAndShrinksTheSelection()
        {
            Press(Keys.Shift | Keys.Down);
            Press(Keys.Shift | Keys.Down);
            Press(Keys.Shift | Keys.Right);
            AssertSelection(1, 1, 3, 2);

            Press(Keys.Shift | Keys.Up);
            AssertSelection(1, 1, 2, 2);
            AssertCurrent(2, 2);
        }

        [Fact]
        public void ShiftArrow_AnchorIsTheCornerOppositeTheCurrentCell()
        {
            MoveTo(3, 3);
            Press(Keys.Shift | Keys.Up);
            Press(Keys.Shift | Keys.Left);
            AssertSelection(2, 2, 3, 3);

            Press(Keys.Shift | Keys.Down);
            AssertSelection(3, 2, 3, 3);

            // With several ranges the anchor comes from the latest one, which holds the current cell.
            m_grid.Selections.Add(GridRangeInfo.Cells(5, 5, 6, 6));
            MoveTo(5, 5);
            Press(Keys.Shift | Keys.Right);
            AssertSelection(5, 6, 6, 6);
        }

        [Fact]
        public void CtrlArrow_JumpsToTheLastCellOfTheSameKindAndScrolls()
        {
            for (int row = 1; row <= 5; row++)
                m_grid[row, 1].Text = "x";

            Press(Keys.Control | Keys.Down);
            AssertCurrent(5, 1);
            Press(Keys.Control | Keys.Down);
            AssertCurrent(6, 1);
            Press(Keys.Control | Keys.Down);
            AssertCurrent(m_grid.RowCount, 1);
            Assert.True(m_grid.CurrentCell.IsVisible);
        }

        [Theory]
        [InlineData("empty", 2)]
        [InlineData("push button", 2)]
        [InlineData("hidden row", 2)]
        [InlineData("disabled", 5)]
        public void CtrlDown_ThroughAFilledColumn_StopsBeforeACellThatCountsAsBlank(string third, int expectedRow)
        {
            for (int row = 1; row <= 5; row++)
                m_grid[row, 1].Text = "x";
            if (third == "empty")
                m_grid[3, 1].Text = "";
            if (third == "push button")
                m_grid[3, 1].CellModel = new GridPushButtonCellModel();
            if (third == "hidden row")
                m_grid.Model.HideRows[3] = true;
            if (third == "disabled")
                m_grid[3, 1].Enabled = false;

            Press(Keys.Control | Keys.Down);

            AssertCurrent(expectedRow, 1);
        }

        [Theory]
        [InlineData(Keys.Down, false, 4, 5, 3)]
        [InlineData(Keys.Up, false, 4, 5, 3)]
        [InlineData(Keys.Down, false, 2, 5, 6)]
        [InlineData(Keys.Down, true, 2, 3, 4)]
        public void CtrlArrow_ARefusedTargetIsReplaced(Keys key, bool firstFilled, int firstHidden, int lastHidden, int expectedRow)
        {
            // Up walks the same rows mirrored, from row 6 towards row 1.
            Func<int, int> row = r => key == Keys.Down ? r : 7 - r;
            MoveTo(row(1), 1);
            m_grid[row(1), 1].Text = firstFilled ? "x" : "";
            m_grid[row(6), 1].Text = "x";
            for (int r = firstHidden; r <= lastHidden; r++)
                m_grid.Model.HideRows[row(r)] = true;

            Press(Keys.Control | key);

            AssertCurrent(row(expectedRow), 1);
        }

        [Theory]
        [InlineData(1, Keys.Up)]
        [InlineData(100, Keys.Down)]
        [InlineData(50, Keys.C)]
        public void CtrlKey_AtTheEdgeOrNotAnArrow_LeavesTheCurrentCell(int row, Keys key)
        {
            MoveTo(row, 1);

            Press(Keys.Control | key);

            AssertCurrent(row, 1);
        }

        [Fact]
        public void CtrlShiftArrow_SelectsFromTheSelectionToTheTarget()
        {
            Press(Keys.Shift | Keys.Down);
            Press(Keys.Control | Keys.Shift | Keys.Right);

            AssertCurrent(2, m_grid.ColCount);
            AssertSelection(1, 1, 2, m_grid.ColCount);
        }

        [Fact]
        public void CtrlEnter_FillsTheSelectionButReadOnlyCells()
        {
            m_grid[1, 2].ReadOnly = true;
            Press(Keys.Shift | Keys.Down);
            Press(Keys.Shift | Keys.Right);
            Type('7');
            Press(Keys.Control | Keys.Enter);

            Assert.False(m_grid.CurrentCell.IsEditing);
            Assert.Equal(new[] { "7", "", "7", "7" }, new[] { m_grid[1, 1].Text, m_grid[1, 2].Text, m_grid[2, 1].Text, m_grid[2, 2].Text });
        }

        [Theory]
        [InlineData(Keys.Down, Keys.Control)]
        [InlineData(Keys.Shift | Keys.Down, Keys.Control | Keys.Shift)]
        [InlineData(Keys.Shift | Keys.Down, Keys.Control | Keys.Alt)]
        public void CtrlEnter_WithoutSelectionOrWithShiftOrAlt_OnlyCommits(Keys move, Keys modifiers)
        {
            Press(move);
            Type('7');
            Press(modifiers | Keys.Enter);

            Assert.False(m_grid.CurrentCell.IsEditing);
            Assert.Equal(new[] { "", "7" }, new[] { m_grid[1, 1].Text, m_grid[2, 1].Text });
        }

        [Fact]
        public void Dispose_GivesTheKeysBackToTheGrid()
        {
            FieldInfo field = typeof(Form1).GetField("excelLikeNavigation", BindingFlags.Instance | BindingFlags.NonPublic);
            ((ExcelLikeNavigation)field.GetValue(m_form)).Dispose();

            Press(Keys.Shift | Keys.Down);

            AssertCurrent(2, 1);
            Assert.Equal(0, m_grid.Selections.Count);
        }
    }
}
