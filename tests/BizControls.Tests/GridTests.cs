/*
 * Exercises the grid's Enter and Tab navigation, wrapping, paste keys and painting. Each test
 * builds a small grid through Grid and Text, shows it with Ui.Show and drives it with Ui.Key or
 * reflected OnKeyDown calls. It then checks CurrentCellAddress, the events raised, the focused
 * control or the cell styles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Turning off AllowUserToAddRows keeps the grid at exactly the three added rows, so row
        /// indexes run 0 to 2 and the last real row is row 2.
        /// </summary>
        private static BizDataGridView Grid(params DataGridViewColumn[] columns)
        {
            BizDataGridView grid = new BizDataGridView();
            grid.Size = new Size(400, 150);
            grid.AllowUserToAddRows = false;
            grid.Columns.AddRange(columns);
            grid.Rows.Add(3);
            return grid;
        }

        private static BizDataGridViewTextBoxColumn Text(bool enterMove)
        {
            BizDataGridViewTextBoxColumn column = new BizDataGridViewTextBoxColumn();
            column.EnterMove = enterMove;
            return column;
        }

        [Fact]
        public void EnterMovesToCheckBoxColumnWithEnterMove()
        {
            BizDataGridViewCheckBoxColumn check = new BizDataGridViewCheckBoxColumn();
            check.EnterMove = true;
            // Column 1 has EnterMove off, so Enter from (0,0) is expected to skip it and land on
            // the check box column at (2,0) in the same row, raising cell and column moves but no
            // row move.
            BizDataGridView grid = Grid(Text(true), Text(false), check);
            List<string> moves = new List<string>();
            grid.CellMoved += (sender, e) => moves.Add("cell");
            grid.ColumnMoved += (sender, e) => moves.Add("column");
            grid.RowMoved += (sender, e) => moves.Add("row");
            using (Ui.Show(new Form(), grid))
            {
                grid.CurrentCell = grid[0, 0];
                grid.ClearPreviousCellAddress();
                grid.Focus();
                // Setting CurrentCell and focusing can themselves raise move events, so the list
                // is emptied and only what the Enter key raises is checked.
                moves.Clear();
                Ui.Key(grid, Keys.Enter);
                Assert.Equal(new Point(2, 0), grid.CurrentCellAddress);
                Assert.Contains("cell", moves);
                Assert.Contains("column", moves);
                Assert.DoesNotContain("row", moves);
            }
        }

        [Fact]
        public void WrapsForwardAndBackward()
        {
            BizDataGridView grid = Grid(Text(true), Text(true));
            using (Ui.Show(new Form(), grid))
            {
                // (1,2) is the last cell of the 2 by 3 grid: forward from it must wrap to (0,0),
                // and backward from (0,0) must wrap back to (1,2).
                grid.CurrentCell = grid[1, 2];
                Assert.True(grid.SelectNextCell(1, 2, true, true, true));
                Assert.Equal(new Point(0, 0), grid.CurrentCellAddress);
                Assert.True(grid.SelectNextCell(0, 0, false, true, true));
                Assert.Equal(new Point(1, 2), grid.CurrentCellAddress);
            }
        }

        [Fact]
        public void TabLeavesGridAndRefusedValueKeepsCell()
        {
            BizDataGridView grid = Grid(Text(true), Text(true));
            Button after = new Button();
            // The handler marks the value NG as not allowed to move, so Enter after typing it must
            // keep (0,0), while OK moves on to (1,0).
            grid.EditingControlParsing += (sender, e) => e.IsMove = (string)e.Value != "NG";
            using (Ui.Show(new Form(), grid, after))
            {
                grid.CurrentCell = grid[0, 0];
                grid.Focus();
                grid.BeginEdit(true);
                grid.EditingControl.Text = "NG";
                Ui.Key(grid.EditingControl, Keys.Enter);
                Assert.Equal(new Point(0, 0), grid.CurrentCellAddress);

                grid.BeginEdit(true);
                grid.EditingControl.Text = "OK";
                Ui.Key(grid.EditingControl, Keys.Enter);
                Assert.Equal(new Point(1, 0), grid.CurrentCellAddress);

                grid.Focus();
                // The button was added after the grid, so Tab is expected to hand focus to it
                // instead of moving to another cell.
                Ui.Key(grid, Keys.Tab);
                Assert.Same(after, grid.FindForm().ActiveControl);
            }
        }

        [Fact]
        public void CtrlVOrShiftInsertRaisesCellPaste()
        {
            BizDataGridView grid = Grid(Text(false), Text(false));
            List<Point> pastes = new List<Point>();
            grid.CellPaste += (sender, e) => pastes.Add(new Point(e.ColumnIndex, e.RowIndex));
            using (Ui.Show(new Form(), grid))
            {
                grid.CurrentCell = grid[1, 2];
                // Both paste combinations must raise CellPaste at the current cell (1,2) and a
                // plain V must not, so exactly two entries are expected.
                Ui.Call(grid, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                Ui.Call(grid, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Shift | Keys.Insert));
                Ui.Call(grid, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.V));
                Assert.Equal(new[] { new Point(1, 2), new Point(1, 2) }, pastes);
            }
        }

        [Fact]
        public void DrawNumberAndActiveColours()
        {
            BizDataGridView grid = Grid(Text(false), Text(false));
            // Mono の行スタイルはグリッドの既定スタイルを継承しないため、行番号の描画に使うフォントと文字色を行に設定する
            grid.RowTemplate.DefaultCellStyle.Font = grid.Font;
            grid.RowTemplate.DefaultCellStyle.ForeColor = grid.ForeColor;
            // Rows made before the template change keep their old style, so they are cleared and
            // re-added to pick up the font and colour.
            grid.Rows.Clear();
            grid.Rows.Add(3);
            using (Ui.Show(new Form(), grid))
            {
                grid.ClearSelection();
                // The header of row 2 is sampled before and after DrawNumber is turned on; drawn
                // number text adds darker pixels, so the darkest brightness must fall.
                int plain = Ui.Darkest(grid, grid.GetCellDisplayRectangle(-1, 2, false));
                grid.DrawNumber = true;
                Assert.True(Ui.Darkest(grid, grid.GetCellDisplayRectangle(-1, 2, false)) < plain);

                grid.ColorEnable = true;
                grid.RowColor = Color.Yellow;
                grid.RowPaint = true;
                grid.ColumnColor = Color.Aqua;
                grid.ColumnPaint = true;
                grid.SelectionColor = Color.Red;
                grid.SelectionPaint = true;

                grid.Focus();
                grid.CurrentCell = grid[0, 0];
                // Moving from (0,0) to (1,1) checks that the tints follow the current cell: row 1
                // and column 1 take the colours and row 0 loses its yellow.
                grid.CurrentCell = grid[1, 1];
                Assert.Equal(Color.Yellow, grid.Rows[1].DefaultCellStyle.BackColor);
                Assert.Equal(Color.Aqua, grid.Columns[1].DefaultCellStyle.BackColor);
                Assert.NotEqual(Color.Yellow, grid.Rows[0].DefaultCellStyle.BackColor);
                Assert.Equal(Color.Red, grid.DefaultCellStyle.SelectionBackColor);
            }
        }
    }
}
