/*
 * Tests the Biz grid columns and their editing controls. The text and number editors are used
 * directly on a form, outside a grid. The check box column toggles on click and reports a change
 * once. The text and number cells report a change when an edit is committed. Button cells draw
 * visibly lighter when disabled and follow the enabled state of the grid and the column. A
 * disabled cell that belongs to no row also draws its caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    // Mono では DataGridViewTextBoxCell.InitializeEditingControl が自前の編集コントロールを使うため、
    // Biz の編集コントロールはグリッドの外で直接試す
    public class GridColumnTests
    {
        [Fact]
        public void TextEditingControlKeepsInputRules()
        {
            BizDataGridViewTextBoxEditingControl control = new BizDataGridViewTextBoxEditingControl();
            control.InputNumeric = false;
            control.MaxByteLength = 4;
            using (Ui.Show(new Form(), control))
            {
                // With InputNumeric off the digit "1" is dropped. After "a", "b" and "あ" the
                // 4-byte limit is reached, so "あ" counts as two bytes here and "c" is rejected.
                Ui.Type(control, "a1bあc");
                Assert.Equal("abあ", control.Text);
                Assert.Equal("abあ", control.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));
                // Left and Delete stay in the editor even though the grid wants them; Enter and
                // Down go to the grid.
                Assert.True(control.EditingControlWantsInputKey(Keys.Left, true));
                Assert.True(control.EditingControlWantsInputKey(Keys.Delete, true));
                Assert.False(control.EditingControlWantsInputKey(Keys.Enter, true));
                Assert.False(control.EditingControlWantsInputKey(Keys.Down, true));
            }
        }

        [Fact]
        public void NumEditingControlFormatsAndLimits()
        {
            BizDataGridViewNumTextBoxEditingControl control = new BizDataGridViewNumTextBoxEditingControl();
            control.MaxValue = 5000;
            using (Ui.Show(new Form(), control))
            {
                control.Select();
                // A fifth digit would make 12345, above MaxValue 5000, so the box stops at 1234
                // and shows "1,234".
                Ui.Press(control, "12345");
                Assert.Equal("1,234", control.EditingControlFormattedValue);
                Assert.False(control.EditingControlWantsInputKey(Keys.Tab, true));
            }
        }

        [Fact]
        public void CheckBoxColumnTogglesOnClickAndReportsDirt()
        {
            BizDataGridViewCheckBoxColumn column = new BizDataGridViewCheckBoxColumn();
            column.DirtyCheck = true;
            BizDataGridView grid = new BizDataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.Add(column);
            grid.Rows.Add(1);
            Checker checker = new Checker();
            // The checker is attached to the grid, and the column's DirtyCheck decides whether its
            // cells report.
            grid.Attach(checker);
            using (Ui.Show(new Form(), grid))
            {
                // The first click turns the empty cell to true and gives one notification.
                Ui.Call(grid, typeof(DataGridView), "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(true, grid[0, 0].Value);
                Assert.Equal(1, checker.Count);
                Ui.Call(grid, typeof(DataGridView), "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(false, grid[0, 0].Value);
                // After the second click the value is false again and the count is still 1.
                Assert.Equal(1, checker.Count);

                // データベースの null は null と同じく、最初のクリックでチェックになる
                grid[0, 0].Value = DBNull.Value;
                Ui.Call(grid, typeof(DataGridView), "OnCellClick", new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(true, grid[0, 0].Value);
            }
        }

        [Fact]
        public void CheckBoxEditingControlCarriesCheckedState()
        {
            // Used without a grid, the check box editor maps its formatted value straight to
            // Checked.
            BizDataGridViewCheckBoxEditingControl control = new BizDataGridViewCheckBoxEditingControl();
            control.EditingControlFormattedValue = true;
            Assert.True(control.Checked);
            Assert.Equal(true, control.EditingControlFormattedValue);

            control.EditingControlValueChanged = false;
            control.Checked = false;
            // Changing Checked sets the changed flag again after it was cleared.
            Assert.True(control.EditingControlValueChanged);
            Assert.Equal(false, control.EditingControlFormattedValue);
        }

        [Fact]
        public void TextAndNumColumnsReportDirtOnCommit()
        {
            BizDataGridViewTextBoxColumn text = new BizDataGridViewTextBoxColumn();
            text.DirtyCheck = true;
            BizDataGridViewNumTextBoxColumn num = new BizDataGridViewNumTextBoxColumn();
            num.DirtyCheck = true;
            BizDataGridView grid = new BizDataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.AddRange(new DataGridViewColumn[] { text, num });
            grid.Rows.Add(1);
            Checker checker = new Checker();
            grid.Attach(checker);
            using (Ui.Show(new Form(), grid))
            {
                // 値のない新しいセル
                ((BizDataGridViewTextBoxCell)grid[0, 0]).InitValue = "";
                Assert.Equal("", ((BizDataGridViewTextBoxCell)grid[0, 0]).InitValue);
                Assert.Equal(0m, ((BizDataGridViewNumTextBoxCell)grid[1, 0]).CurrentValue);
                Assert.Equal(0m, num.CurrentValue);

                grid.CurrentCell = grid[0, 0];
                grid.BeginEdit(true);
                // Text typed into the editor, then committed by EndEdit, gives one notification.
                grid.EditingControl.Text = "12";
                grid.EndEdit();
                Assert.Equal(1, checker.Count);

                // 数値列の編集終了は Mono では DetachEditingControl が Mono の編集コントロールを扱えないため、
                // 編集終了時にグリッドが呼ぶ値の変換を直接呼ぶ
                grid[1, 0].ParseFormattedValue("12", grid[1, 0].InheritedStyle, null, null);
                // The parse raises the count to 2.
                Assert.Equal(2, checker.Count);
            }
        }

        [Fact]
        public void ButtonColumnDrawsDisabledButtonsGreyed()
        {
            BizDataGridViewButtonColumn column = new BizDataGridViewButtonColumn();
            // Wide letters give a dark caption, so the pixel check has something to measure.
            column.Text = "WWWW";
            column.UseColumnTextForButtonValue = true;
            BizDataGridView grid = new BizDataGridView();
            grid.Size = new Size(200, 100);
            grid.AllowUserToAddRows = false;
            grid.Columns.Add(column);
            grid.Rows.Add(2);
            using (Ui.Show(new Form(), grid))
            {
                // Clearing the selection keeps selection highlighting out of the pixel comparison.
                grid.ClearSelection();
                ((BizDataGridViewButtonCell)grid[0, 1]).Enabled = false;
                int enabled = Ui.Darkest(grid, grid.GetCellDisplayRectangle(0, 0, false));
                int disabled = Ui.Darkest(grid, grid.GetCellDisplayRectangle(0, 1, false));
                // The disabled cell's darkest reading must be more than 40 above the enabled
                // one's, meaning a lighter caption.
                Assert.True(enabled + 40 < disabled);

                // 無効のグリッドで複製された行も、グリッドが有効に戻れば有効
                grid.Enabled = false;
                // AddCopy(0) copies row 0 while the grid is disabled, adding row index 2.
                grid.Rows.AddCopy(0);
                grid.Enabled = true;
                Assert.True(((BizDataGridViewButtonCell)grid[0, 2]).Enabled);

                // Disabling the column also disables existing cells such as the one in row 0.
                column.Enabled = false;
                Assert.False(((BizDataGridViewButtonCell)grid[0, 0]).Enabled);
            }

            // 行に属さない(共有行と同じく行番号 -1 の)無効セルも、渡された値とスタイルで文字を描く
            BizDataGridViewButtonCell cell = new BizDataGridViewButtonCell();
            cell.Enabled = false;
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Font = Control.DefaultFont;
            style.BackColor = Color.White;
            Rectangle bounds = new Rectangle(0, 0, 100, 30);
            using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Paint is protected and is invoked by reflection with row index -1 and the
                // caption passed in directly.
                Ui.Call(cell, typeof(DataGridViewButtonCell), "Paint", graphics, bounds, bounds, -1, DataGridViewElementStates.None,
                    "WWWW", "WWWW", "", style, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All);
                // A reading below 200 means dark caption pixels were drawn.
                Assert.True(Ui.Darkest(bitmap, bounds) < 200);
            }
        }
    }
}
