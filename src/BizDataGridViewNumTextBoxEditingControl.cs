/*
 * Lets a BizNumTextBox serve as a DataGridView cell editor by implementing
 * IDataGridViewEditingControl on top of it. The grid assigns the owning grid and row index through
 * the properties. The value passed both ways is simply the control's Text, so whatever formatting
 * BizNumTextBox applies is what the grid receives; the tests read "1,234" after typing digits.
 * Every text change sets the changed flag and, once a grid is assigned, marks the grid's current
 * cell dirty so the edit gets committed. Apart from the base class, the code matches
 * BizDataGridViewTextBoxEditingControl.
 */
using System;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// BizDataGridViewCell 内に表示するための数値用TextBox。
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class BizDataGridViewNumTextBoxEditingControl : BizControls.BizNumTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// プロパティ格納領域
        /// </summary>
        private DataGridView _DataGridView = null;

        /// <summary>
        /// プロパティ格納領域
        /// </summary>
        private int _RowIndex;

        /// <summary>
        /// プロパティ格納領域
        /// </summary>
        private bool _IsValueChanged = false;

        /// <summary>
        /// このセルのプロパティをそのスタイルに応じて適用します。
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only font, text colour and back colour are taken from the cell style. Alignment,
            // padding and format are not applied here.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// コントロールが含まれる EditingControlDataGridView プロパティを返します。
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this._DataGridView;
            }
            set
            {
                this._DataGridView = value;
            }
        }

        /// <summary>
        /// ユーザーが編集コントロールでセルに入力できるようにするためにDataGridViewで使用されます。
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                // Returns the displayed string as it is, including any separators the base control
                // shows.
                return this.Text;
            }
            set
            {
                // Convert.ToString returns an empty string for null, so a null cell value clears
                // the box instead of failing.
                this.Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// 編集コントロールが含まれているセルのインデックスを取得または設定します。
        /// </summary>
        public int EditingControlRowIndex
        {
            get
            {
                return this._RowIndex;
            }
            set
            {
                this._RowIndex = value;
            }
        }

        /// <summary>
        /// 編集コントロールの値に対し、EditingControlValueChanged プロパティの値が変更されたかどうかを示す値を取得または設定します。
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return this._IsValueChanged;
            }
            set
            {
                this._IsValueChanged = value;
            }
        }

        /// <summary>
        /// 指定したキーの値がDataGridViewに対しての入力なのか判定します。
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="dataGridViewWantsInputKey"></param>
        /// <returns></returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // カーソル移動と削除のキーは編集コントロールで処理し、Enter・Tab・上下キーはDataGridViewに渡す
            switch (keyData & Keys.KeyCode)
            {
                // The key code mask drops Shift, Ctrl and Alt, so Shift+Home or Ctrl+Right also
                // stay in the box for caret movement and selection.
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
            }
            // For every other key the control takes it only if the grid does not want it; Enter
            // with dataGridViewWantsInputKey true returns false, so the grid handles it.
            return !dataGridViewWantsInputKey;
        }

        /// <summary>
        /// 編集パネルに使用するカーソルを取得します。
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get
            {
                // Uses the text box's own cursor over the editing panel.
                return base.Cursor;
            }
        }

        /// <summary>
        /// 現在の編集コントロールの値を取得します。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The context is ignored, so formatting, parsing and commit all get the same Text.
            return this.EditingControlFormattedValue;
        }

        /// <summary>
        /// 編集用に新しく表示されるコントロールを準備します。
        /// </summary>
        /// <param name="selectAll"></param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                // selectAll selects the whole text so typing replaces it; otherwise nothing is
                // selected.
                this.SelectAll();
            }
            else
            {
                // Setting the start to the text length places the caret after the last character.
                this.SelectionStart = this.TextLength;
            }
        }

        /// <summary>
        /// 編集コントロールの値が変更されたとき、編集コントロールを未使用セルから編集用セルへ設定しなおす必要があるかどうかを示す値を取得します。
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // The grid keeps the editor where it is when the value changes.
                return false;
            }
        }

        /// <summary>
        /// Textプロパティ値が変更されたときに発生するイベントを処理します。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            // The base handler runs first, so BizNumTextBox finishes its own reaction to the text
            // before the grid is told.
            base.OnTextChanged(e);
            // 値が変更されたことをDataGridViewに通知する
            this._IsValueChanged = true;
            if (this._DataGridView != null)
            {
                // Marks the current cell as edited, so the grid treats it as changed and commits
                // the text when editing ends.
                this._DataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
