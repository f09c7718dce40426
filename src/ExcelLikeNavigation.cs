/*
 * Adds spreadsheet-style keyboard behaviour to a grid by handling its current-cell key-down event.
 * Plain arrows clear the selection. Shift+arrow moves one cell and grows a rectangle from an
 * anchor corner. Ctrl+arrow picks one of four stepping delegates, walks a row or column until the
 * kind of cell changes and moves there; Ctrl+Shift+arrow also grows the selection. Ctrl+Enter
 * while editing copies the edited text into the writable cells of the first selection range. The
 * grid is subscribed in the constructor and unsubscribed on dispose.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.ComponentModel;
using System.Diagnostics;

using Syncfusion.Windows.Forms.Grid;
#endregion

namespace EnterKeyDemo
{
    public class ExcelLikeNavigation : Disposable
    {
        /// <summary>
        /// Steps range by one cell in a fixed direction, repeating past disabled cells, and returns
        /// false without moving when range is already at the edge it checks; gridHeight and
        /// gridWidth bound only the downward and rightward steps.
        /// </summary>
        private delegate bool NextCell(GridModel gridModel, ref GridRangeInfo range, int gridHeight, int gridWidth);

        private GridControl m_grid;
        /// <summary>
        /// Set to the current cell at the start of each Ctrl key press and read only inside that
        /// handler.
        /// </summary>
        private GridRangeInfo activeRange;

        /// <summary>
        /// Top &gt;= 1 still allows a step from row 1 into row 0, the header row; the Ctrl handler
        /// ends its scan when it lands there. Example: from row 5 with row 4 disabled, range ends
        /// on row 3 and true is returned.
        /// </summary>
        private static bool UpCell(GridModel gridModel, ref GridRangeInfo range, int gridHeight, int gridWidth)
        {
            if (range.Top >= 1)
            {
                do
                {
                    range = range.OffsetRange(-1, 0);
                } while (!gridModel[range.Top, range.Left].Enabled);
                return true;
            }

            return false;
        }

        /// <summary>
        /// From the last row (Top equal to gridHeight) no step is taken and false is returned,
        /// which leaves the Ctrl handler's offset at zero.
        /// </summary>
        private static bool DownCell(GridModel gridModel, ref GridRangeInfo range, int gridHeight, int gridWidth)
        {
            if (range.Top < gridHeight)
            {
                do
                {
                    range = range.OffsetRange(1, 0);
                } while (!gridModel[range.Top, range.Left].Enabled);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors UpCell on columns, so column 0, the header column, is reachable from column 1.
        /// </summary>
        private static bool LeftCell(GridModel gridModel, ref GridRangeInfo range, int gridHeight, int gridWidth)
        {
            if (range.Left >= 1)
            {
                do
                {
                    range = range.OffsetRange(0, -1);
                } while (!gridModel[range.Top, range.Left].Enabled);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors DownCell on columns, bounded by gridWidth.
        /// </summary>
        private static bool RightCell(GridModel gridModel, ref GridRangeInfo range, int gridHeight, int gridWidth)
        {
            if (range.Left < gridWidth)
            {
                do
                {
                    range = range.OffsetRange(0, 1);
                } while (!gridModel[range.Top, range.Left].Enabled);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The grid is held for the lifetime of this object; Dispose detaches the handler again.
        /// </summary>
        public ExcelLikeNavigation(GridControl grid)
        {
            this.m_grid = grid;

            // Bind the events for up and down key
            m_grid.CurrentCellKeyDown += new KeyEventHandler(m_grid_CurrentCellKeyDown);
        }


        /// <summary>
        /// Dispatches each key press on the current cell; Debug.WriteLine only logs the key name to
        /// debug output.
        /// </summary>
        private void m_grid_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            Debug.WriteLine(Enum.GetName(typeof(Keys), e.KeyCode));
                // Do nothing if the grid's current cell is constantly in the editing mode or the keydown event is fired from ALT button
                if ((m_grid.CurrentCell.IsEditing || e.Alt))
                {
                    // Ctrl+Enter without Shift or Alt while editing fills the selection. The edit
                    // is committed first so that the stored text read back through GetCellsInfo is
                    // the new value. Any other key while editing, or any Alt combination, reaches
                    // the return and leaves the grid's own handling untouched.
                    if ((m_grid.CurrentCell.IsEditing && e.Control && !e.Alt && e.KeyCode == System.Windows.Forms.Keys.Enter) && (!e.Shift))
                    {
                        m_grid.CurrentCell.ConfirmChanges();

                        // Nothing is copied when validation fails or no range is selected.
                        if (m_grid.CurrentCell.IsValid && m_grid.Selections.Count > 0)
                        {
                            m_grid.CurrentCell.EndEdit();
                            string text = m_grid.Model.GetCellsInfo(m_grid.CurrentCell.RangeInfo)[0].Text;
                            GridRangeInfo range = m_grid.Selections.Ranges[0];
                            // Only Selections.Ranges[0] is filled, and ReadOnly cells inside it
                            // keep their text. Example: selection rows 2-3, cols 1-2 with (3,2)
                            // read-only writes the text into three cells.
                            for (int i = range.Top; i <= range.Bottom; i++)
                            {
                                for (int j = range.Left; j <= range.Right; j++)
                                {
                                    if (!m_grid[i, j].ReadOnly)
                                    {
                                        m_grid[i, j].Text = text;
                                    }
                                }
                            }

                            // Repaints once, after every cell has been written.
                            m_grid.Refresh();
                        }
                    }

                    return;
                }


                

                // Clear the selections in case of the current cell is moved from the lastest selections range
                if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && !e.Shift)
                    m_grid.Selections.Clear();

                // Extend the selection when a direction key is pressed with Shift only
                if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && e.Shift && !e.Control)
                {
                    m_grid_KeyDownWithShiftOnly(sender, e);
                }

                // Ctrl+Shift+arrow skips the Shift-only branch above because of its !e.Control
                // test, so only the Ctrl handler runs for it; that handler returns early for
                // non-arrow keys.
                if (m_grid.CurrentCell != null  && e.Control)
                {
                    m_grid_KeyDownWithCtrl(sender, e);
                }
        }

        private void m_grid_KeyDown(object sender, KeyEventArgs e)
        {
            Debug.WriteLine(Enum.GetName(typeof(Keys), e.KeyCode));
            // Do nothing if the grid's current cell is constantly in the editing mode or the keydown event is fired from ALT button
            if (m_grid.CurrentCell.IsEditing || e.Alt)
            {
                if (m_grid.CurrentCell.IsEditing && e.Control && !e.Alt && e.KeyCode == System.Windows.Forms.Keys.Enter && !e.Shift)
                {
                    m_grid.CurrentCell.ConfirmChanges();
                    
                    if (m_grid.CurrentCell.IsValid && m_grid.Selections.Count > 0)
                    {
                        m_grid.CurrentCell.EndEdit();
                        string text = m_grid.Model.GetCellsInfo(m_grid.CurrentCell.RangeInfo)[0].Text;
                        GridRangeInfo range = m_grid.Selections.Ranges[0];
                        for (int i = range.Top; i <= range.Bottom; i++)
                        {
                            for (int j = range.Left; j <= range.Right; j++)
                            {
                                if (!m_grid[i, j].ReadOnly)
                                {
                                    m_grid[i, j].Text = text;
                                    m_grid.Refresh();
                                }
                            }
                        }
                    }
                }

                return;
            }


            // Clear the selections in case of the current cell is moved from the lastest selections range
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && !e.Shift)
                m_grid.Selections.Clear();

            // Extend the selection when a direction key is pressed with Shift only
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && e.Shift && !e.Control)
            {
                m_grid_KeyDownWithShiftOnly(sender, e);
            }

            if (m_grid.CurrentCell != null && e.Control)
            {
                m_grid_KeyDownWithCtrl(sender, e);
            }
        }

        /// <summary>
        /// The anchor is read from the last selection before moving, so it stays fixed across
        /// repeated Shift+arrow presses while the current cell travels. With no selection the
        /// anchor is the current cell itself.
        /// </summary>
        private void m_grid_KeyDownWithShiftOnly(object sender, KeyEventArgs e)
        {
            GridRangeInfo origin;
            int row, col;
            // The anchor is the latest selection's corner opposite the current cell. Example: selection
            // rows 2-5, cols 3-4, current cell (2,3) gives anchor (5,4).
            if (m_grid.Selections.Count > 0)
            {
                GridRangeInfo latest = m_grid.Selections.Ranges[m_grid.Selections.Count - 1];
                if (m_grid.CurrentCell.RowIndex == latest.Top)
                    row = latest.Bottom;
                else
                    row = latest.Top;
                if (m_grid.CurrentCell.ColIndex == latest.Left)
                    col = latest.Right;
                else
                    col = latest.Left;
                origin = GridRangeInfo.Cell(row, col);
            }
            else
                origin = m_grid.CurrentCell.RangeInfo;

                // The one-cell move happens only after the anchor is fixed, so the new rectangle
                // spans from the anchor to wherever the current cell ends up.
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        m_grid.CurrentCell.MoveUp(1);
                        break;
                    case Keys.Down:
                        m_grid.CurrentCell.MoveDown(1);
                        break;
                    case Keys.Left:
                        m_grid.CurrentCell.MoveLeft(1);
                        break;
                    case Keys.Right:
                        m_grid.CurrentCell.MoveRight(1);
                        break;
                }

            // Call this method to expand the selection range from the origin to the current cell
            ExtendSelection(m_grid.CurrentCell, origin);

            // Prevent the default behaviours of each key down
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Works out how far a Ctrl+arrow press should jump along a row or column and hands that
        /// offset to MoveOrSelectToEnabled.
        /// </summary>
        private void m_grid_KeyDownWithCtrl(object sender, KeyEventArgs e)
        {

            activeRange = m_grid.CurrentCell.RangeInfo;

            // Do nothing if the active range is null
            if (activeRange == null || activeRange.IsEmpty)
                return;

            // A single-cell copy of the current cell's top-left corner, which the stepping
            // delegate moves through ref.
            GridRangeInfo origin = GridRangeInfo.Cells(activeRange.Top, activeRange.Left, activeRange.Top, activeRange.Left);

            // Try to find the next available cell in case of the user press the direction key down
            NextCell nextCell = GetCellNav(e.KeyCode);

            // Do nothing if the key down is not belong to the direction keys
            if (nextCell == null)
                return;

            // A cell counts as blank when it is empty, holds a push button, or sits in a hidden
            // row or column; the scan keeps stepping only while each new cell has the same
            // blankness as the start.
            bool startIsBlank = m_grid[origin.Top, origin.Left].IsEmpty || m_grid[origin.Top, origin.Left].CellModel is GridPushButtonCellModel || m_grid.Model.HideRows[origin.Top] || m_grid.Model.HideCols[origin.Left];

            // Last cell reached that still matched the start; stays -1 unless the loop body runs.
            int originRow = -1;
			int originCol = -1;
			bool stoppedAtFirstStep = true;


			// nextCell runs first in the condition and moves origin, so when the loop ends on a
			// blankness change or on row or column 0, origin already sits on the cell that stopped
			// it. Example moving Down from a filled row 2 with rows 3-4 filled and row 5 blank:
			// rows 3 and 4 are recorded, row 5 stops the loop, and the target is row 4.
			while (nextCell(m_grid.Model, ref origin, m_grid.RowCount, m_grid.ColCount) && startIsBlank == (m_grid[origin.Top, origin.Left].IsEmpty || m_grid[origin.Top, origin.Left].CellModel is GridPushButtonCellModel || m_grid.Model.HideRows[origin.Top] || m_grid.Model.HideCols[origin.Left]) && (origin.Top != 0) && (origin.Left != 0))
			{
				originRow = origin.Top;
				originCol = origin.Left;
				stoppedAtFirstStep = false;
			}
			
			
			int rowOff;
            int colOff;

            // When the very first step already stopped the scan, the target is that stepped-to
            // cell in origin. If nextCell returned false at the edge, origin never moved and both
            // offsets are 0. Example: filled row 2 above blank row 3 gives rowOff 1.
            if (stoppedAtFirstStep)
            {
                // Set up 1) rowOff 2) colOff for calculating the offset of the enabled cell and active cell
                rowOff = origin.Top - activeRange.Top;
                colOff = origin.Left - activeRange.Left;
            }
            else
            {
                // Otherwise the target is the last matching cell. So starting on blank row 2, with
                // rows 3-4 blank and row 5 filled, lands on row 4.
                rowOff = originRow - activeRange.Top;
                colOff = originCol - activeRange.Left;
            }

            // e.Shift makes the jump also extend the selection from the existing block to the
            // target.
            MoveOrSelectToEnabled(m_grid, rowOff, colOff, e.Shift);
            
            // Prevent the default behaviours of each key down
            e.SuppressKeyPress = true;
        }
        
        private NextCell GetCellNav(Keys keyCode)
        {
            switch (keyCode)
            {
                case Keys.Up:
                    return new NextCell(UpCell);
                case Keys.Down:
                    return new NextCell(DownCell);
                case Keys.Left:
                    return new NextCell(LeftCell);
                case Keys.Right:
                    return new NextCell(RightCell);
            }
            return null;
        }

        /// <summary>
        /// Tries to make the cell at the given offset current. When MoveTo refuses, the offset is
        /// walked toward or away from the active cell until a move succeeds or the target leaves
        /// rows 1..RowCount or columns 1..ColCount.
        /// </summary>
        private void MoveOrSelectToEnabled(GridControl grid, int rowOffset, int colOffset, bool select)
        {
            bool moved = false;
			
            int rowInterval = rowOffset;
            int colInterval = colOffset;

            GridCurrentCell ccell = grid.CurrentCell;
            int activeRow = ccell.RangeInfo.Top;
            int activeCol = ccell.RangeInfo.Left;
            int moveRow = activeRow + rowInterval;
            int moveCol = activeCol + colInterval;

            int gridHeight = grid.RowCount;
            int gridWidth = grid.ColCount;

            int direction;
            GridRangeInfo selectionRange = ccell.RangeInfo;
            // The anchor for select is the latest selection if it contains the current cell,
            // otherwise the current cell alone, so Ctrl+Shift+arrow keeps growing an existing
            // block.
            if (grid.Selections.Ranges.Count > 0 && grid.Selections.Ranges[grid.Selections.Ranges.Count - 1].Contains(ccell.RangeInfo))
            {
                selectionRange = grid.Selections.Ranges[grid.Selections.Ranges.Count - 1];
            }

            // A one-step offset (each component within -1..1) searches outward with direction 1; a
            // longer jump first searches back toward the active cell with direction -1.
            if ((rowOffset <= 1 && colOffset <= 1 && rowOffset >= -1 && colOffset >= -1))
                direction = 1;
            else
                direction = -1;
			while (!moved && moveRow <= gridHeight && moveCol <= gridWidth && moveRow >= 1 && moveCol >= 1)
			{
				//move to the suitable cell
				moved = ccell.MoveTo(moveRow, moveCol, GridSetCurrentCellOptions.None, false);
				// Only nonzero components change, so a purely vertical jump stays in its column.
				// Example rowOffset 4, colOffset 0: rows +4, +3, +2, +1 are tried, and when +1
				// fails rowInterval reaches 0.
				if(!moved)
				{
					//found an unsuitable cell(invalid/static),try next one
					if(rowInterval < 0)
						rowInterval -= direction;
					else if(rowInterval > 0)
						rowInterval += direction;
					if(colInterval < 0)
						colInterval -= direction;
					else if(colInterval > 0)
						colInterval += direction;

                    // Reaching zero on the backward search means no cell between the active cell
                    // and the target accepted the move, so the search restarts at the original
                    // offset heading outward (+4 again, then +5, +6). With direction 1 both reach
                    // zero only for a zero offset, and the search ends.
                    if (colInterval == 0 && rowInterval == 0)
                    {
                        if (direction == -1 && colInterval == 0 && rowInterval == 0)
                        {
                            direction = 1;
                            rowInterval = rowOffset;
                            colInterval = colOffset;
                        }
                        else
                            break;
                    }

					moveRow = activeRow + rowInterval;
					moveCol = activeCol + colInterval;
				}
			}

            // Runs even when no move succeeded, so the selection is then rebuilt around the
            // unmoved current cell.
            if (select) ExtendSelection(ccell, selectionRange);

            // A long jump can leave the new current cell off screen.
            if (!grid.CurrentCell.IsVisible)
                grid.CurrentCell.ScrollInView();
        }

        /// <summary>
        /// Replaces every existing selection with the smallest rectangle covering origin and the
        /// current cell. Example: origin rows 2-5, cols 3-4 with current cell (7,1) gives rows 2-7,
        /// cols 1-4.
        /// </summary>
        private void ExtendSelection(GridCurrentCell newCurrentCell, GridRangeInfo origin)
        {
            int minRow = Math.Min(newCurrentCell.RowIndex, origin.Top);
            int minCol = Math.Min(newCurrentCell.ColIndex, origin.Left);
            int maxRow = Math.Max(newCurrentCell.RowIndex, origin.Bottom);
            int maxCol = Math.Max(newCurrentCell.ColIndex, origin.Right);

            newCurrentCell.Grid.Selections.Clear();
            newCurrentCell.Grid.Selections.Add(GridRangeInfo.Cells(minRow, minCol, maxRow, maxCol));
        }

        /// <summary>
        /// A new delegate for the same instance and method compares equal, so -= removes the
        /// handler the constructor added.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_grid.CurrentCellKeyDown -= new KeyEventHandler(m_grid_CurrentCellKeyDown);
            }
            base.Dispose(disposing);
        }
    }
}
