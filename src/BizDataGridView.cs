/*
 * Extends DataGridView with Enter and Tab navigation, optional highlighting of the active row,
 * column and selection, row numbers in the row header, and its own events for edit parsing, cell
 * moves and paste. The key overrides ProcessDialogKey and ProcessDataGridViewKey first raise
 * EditingControlParsing, whose handlers decide through IsMove whether the edit may be left. The
 * key then moves to another cell through SelectNextCell or SelectPreviewCell, moves focus out of
 * the grid, or just ends the edit. Cell moves are tracked in the shared prevCellAddress field and
 * reported by PerformCellMoved, which SelectionChanged also calls. Row and column colouring works
 * by assigning two reused DataGridViewCellStyle objects to the active column and row on CellEnter
 * and clearing them again on CellLeave.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BizControls
{
    [ToolboxBitmap(typeof(DataGridView))]
    public partial class BizDataGridView : DataGridView, IDirtyCheckable
    {
        #region 型定義

        /// <summary>
        /// Chooses what Enter does once an edit may be left. Horizonal searches forward for the
        /// next movable cell, None returns false so the grid does not handle the key, and Vertical
        /// falls through to the base DataGridView handling.
        /// </summary>
        public enum EnterMoveDirection
        {
            None,
            Vertical,
            Horizonal
        }

        #endregion


        #region 初期化処理
        /// <summary>
        /// The fields get their defaults before the handlers are attached, so no handler can run
        /// against unset colours or null cell styles.
        /// </summary>
        public BizDataGridView()
        {
            InitializeVariable();
            InitializeComponent();

            //イベントの処理で使用
            EnableEvent();
        }

        /// <summary>
        /// Required by IDirtyCheckable, but calling it on this grid always throws
        /// NotImplementedException.
        /// </summary>
        public bool IsDirty()
        {
            throw new NotImplementedException("現在、BizDataGridViewではIsDirtyメソッドを使用しません。");
        }

        /// <summary>
        /// Stores the checker, which is read back through the DirtyChecker property.
        /// </summary>
        public void Attach(IDirtyChecker checker)
        {
            _Checker = checker;
        }

        /// <summary>
        /// Turns every painting flag off and sets every colour to Transparent. The two cell styles
        /// are created once here and reused for the grid's whole lifetime.
        /// </summary>
        private void InitializeVariable()
        {
            //行番付
            _IsDrawNumber = false;

            //色塗り
            _IsColumnPaint = false;
            _IsRowPaint = false;
            _IsSelectionPaint = false;
            _ColumnColor = Color.Transparent;
            _RowColor = Color.Transparent;
            _SelectionColor = Color.Transparent;

            // These same instances are later assigned to whichever row and column hold the current
            // cell, so their BackColor is the highlight that is shown.
            _RowCellStyle = new DataGridViewCellStyle();
            _ColumnCellStyle = new DataGridViewCellStyle();

            //初期化
            _IsPaint = false;
            _IsDoubleBuffer = false;
        }

        /// <summary>
        /// ProcessDialogKey and ProcessDataGridViewKey detach and reattach CellLeave, and the
        /// CellValueChanged handler detaches itself, so each subscription here must stay single to
        /// keep those pairs balanced.
        /// </summary>
        private void EnableEvent()
        {
            this.RowPostPaint += BizDataGridView_RowPostPaint;
            this.SelectionChanged += BizDataGridView_SelectionChanged;
            this.CellMouseDown += BizDataGridView_CellMouseDown;

            //アクティブな行、列の色塗り＆セル移動の処理
            this.CellLeave += BizDataGridView_CellLeave;
            this.CellEnter += BizDataGridView_CellEnter;

            //行、列が追加された時イベント
            this.RowsAdded += BizDataGridView_RowsAdded;
            this.ColumnAdded += BizDataGridView_ColumnAdded;

            //Enterキーのセル移動の処理、自動フォーマット処理
            this.EditingControlShowing += BizDataGridView_EditingControlShowing;

            //PreviousCellAddressの初期化
            this.Rows.CollectionChanged += Rows_CollectionChanged;

            this.KeyDown += BizDataGridView_KeyDown;
            this.CellValueChanged += BizDataGridView_CellValueChanged;
        }

        /// <summary>
        /// Moves to the next cell (foward true) or the previous one. If the search finds nothing or
        /// throws, control falls back to ProcessDialogKey so the key can still take focus out of
        /// the grid.
        /// </summary>
        public virtual bool SelectNextCell(Int32 columnIndex, Int32 rowIndex, Boolean foward, Boolean tabStopOnly, Boolean wrap)
        {
            Boolean result = false;

            try
            {
                if (foward == true)
                {
                    result = this.SelectNextCell(columnIndex, rowIndex, tabStopOnly, wrap);
                }
                else
                {
                    result = this.SelectPreviewCell(columnIndex, rowIndex, tabStopOnly, wrap);
                }
            }
            catch
            {
                result = false;
            }

            // The fallback sends Tab plus Control and Alt. Its key code is Tab, so with an editing
            // control open, and its parsing allowing the move, it reaches the Tab branch of
            // ProcessDialogKey and moves focus to the neighbouring control. Otherwise it goes to
            // the base handling.
            if (result == false)
            {
                //シフトタブくさいやり方だけど、なんとか動作するのでこれで…
                Keys f = Keys.Tab | Keys.Control | Keys.Alt;
                return this.ProcessDialogKey(f);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Scans row by row, left to right, starting just after (columnIndex, rowIndex). Example
        /// with 3 columns and 2 rows, starting at (2,0): (2,0) is skipped, row 1 restarts at column
        /// 0, and the current cell becomes (0,1). Returns false when no cell qualifies.
        /// </summary>
        protected bool SelectNextCell(Int32 columnIndex, Int32 rowIndex, Boolean tabStopOnly, Boolean wrap)
        {
            Int32 totalColumn = this.Columns.Count;
            Int32 totalRow = this.Rows.Count;

            for (Int32 i = rowIndex; i < totalRow; i++)
            {
                for (Int32 j = columnIndex; j < totalColumn; j++)
                {
                    //セル移動しない場合、飛ばす
                    if (columnIndex == j && rowIndex == i)
                    {
                        continue;
                    }

                    if (tabStopOnly == true)
                    {

                        // With tabStopOnly, only columns whose CellTemplate implements
                        // IDataGridViewCellMovable with IsMove true can receive the cell. Columns
                        // with any other template are passed over.
                        IDataGridViewCellMovable c = this.Columns[j].CellTemplate as IDataGridViewCellMovable;
                        if (c != null && c.IsMove == true)
                        {
                            // The old address is recorded before CurrentCell changes, so
                            // PerformCellMoved reports the move from the old cell. If
                            // SelectionChanged has already reported it, the addresses match and
                            // nothing is raised twice.
                            this.prevCellAddress = this.CurrentCellAddress;
                            this.CurrentCell = this[j, i];
                            PerformCellMoved();
                            return true;
                        }
                    }
                    else
                    {
                        this.prevCellAddress = this.CurrentCellAddress;
                        this.CurrentCell = this[j, i];
                        PerformCellMoved();
                        return true;
                    }
                }

                // Only the starting row begins mid-row; every later row is scanned from column 0.
                columnIndex = 0;

                // Example: starting at (2,1), the last cell of a 3×2 grid, nothing follows, so the
                // search restarts at (-1,0) and lands on (0,0). Passing wrap as false limits this
                // to one extra pass.
                if (i == totalRow - 1 && wrap == true)
                {
                    //最終行まで達した場合は先頭に戻って探す
                    return this.SelectNextCell(-1, 0, tabStopOnly, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of SelectNextCell, scanning right to left and upward. Example with 3 columns,
        /// starting at (0,1): (0,1) is skipped, row 0 restarts at column 2, and the current cell
        /// becomes (2,0).
        /// </summary>
        protected bool SelectPreviewCell(Int32 columnIndex, Int32 rowIndex, Boolean tabStopOnly, Boolean wrap)
        {
            Int32 totalColumn = this.Columns.Count;
            Int32 totalRow = this.Rows.Count;

            for (Int32 i = rowIndex; i >= 0; i--)
            {
                for (Int32 j = columnIndex; j >= 0; j--)
                {
                    //セル移動しない場合、飛ばす
                    if (columnIndex == j && rowIndex == i)
                    {
                        continue;
                    }

                    if (tabStopOnly == true)
                    {

                        IDataGridViewCellMovable c = this.Columns[j].CellTemplate as IDataGridViewCellMovable;
                        if (c != null && c.IsMove == true)
                        {
                            this.prevCellAddress = this.CurrentCellAddress;
                            this.CurrentCell = this[j, i];
                            PerformCellMoved();
                            return true;
                        }
                    }
                    else
                    {
                        this.prevCellAddress = this.CurrentCellAddress;
                        this.CurrentCell = this[j, i];
                        PerformCellMoved();
                        return true;
                    }
                }

                // Every row above the start row is scanned from its last column.
                columnIndex = totalColumn - 1;

                // The recursive call passes wrap false, so the search makes at most one extra pass
                // before returning false.
                if (i == 0 && wrap == true)
                {
                    //先頭行まで達した場合は末尾に戻って探す（最終列の次から探すので、最終セルも対象になる）
                    return this.SelectPreviewCell(totalColumn, totalRow - 1, tabStopOnly, false);
                }
            }
            return false;
        }
        #endregion

        #region 望まれた処理を実行するコード

        /// <summary>
        /// Handles Enter, Tab and the synthetic LButton sent by EditingControl_Leave, but only
        /// while an editing control is open. Handlers of EditingControlParsing decide through
        /// IsMove whether the edit may be left.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            //FormのAcceptButtonでEnterキーのイベント処理
            if ((keyData & Keys.KeyCode) == Keys.Return || (keyData & Keys.KeyCode) == Keys.Tab || keyData == Keys.LButton)
            {
                IDataGridViewEditingControl control = this.EditingControl as IDataGridViewEditingControl;

                if (control != null)
                {
                    // The args carry the editing control and the current cell position. Handlers
                    // set IsMove on them, and it is read back right after.
                    BizDataGridViewEditingControlEventArgs control_args = new BizDataGridViewEditingControlEventArgs(this.EditingControl, this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex, control.EditingControlDataGridView.DefaultCellStyle);
                    this.OnEditingControlParsing(control_args);
                    if (control_args.IsMove == true)
                    {
                        if ((keyData & Keys.KeyCode) == Keys.Return)
                        {
                            //Enterキーで編集解除後、右隣に移動する
                            switch (this.EnterMoveControl)
                            {
                                case EnterMoveDirection.Horizonal:
                                    return this.SelectNextCell(CurrentCell.ColumnIndex, CurrentCell.RowIndex, true, true, true);
                                // Returning false tells the form the grid did not process Enter,
                                // so the cell does not move.
                                case EnterMoveDirection.None:
                                    return false;
                                case EnterMoveDirection.Vertical:
                                // Vertical leaves the switch and reaches base.ProcessDialogKey at
                                // the end, which applies the grid's own Enter behaviour.
                                default:
                                    break;
                            }
                        }
                        else if ((keyData & Keys.KeyCode) == Keys.Tab)
                        {
                            // The direction comes from the live keyboard state through
                            // Control.ModifierKeys, not from keyData, so Shift+Tab goes backward.
                            Boolean foward = !(Control.ModifierKeys == Keys.Shift && (keyData & Keys.KeyCode) == Keys.Tab);

                            // The edit is committed before focus leaves the grid.
                            this.EndEdit();

                            //CellLeaveイベントの処理をすると正常に機能しなくなる
                            this.CellLeave -= this.BizDataGridView_CellLeave;
                            // Tab moves focus to the next or previous tab-stop control on the form
                            // instead of to another cell. This relies on the grid sitting on a
                            // form.
                            this.FindForm().SelectNextControl(this, foward, true, true, true);
                            this.CellLeave += this.BizDataGridView_CellLeave;
                            return true;
                        }
                    }
                    else
                    {
                        //左クリック＆セル移動NGだった場合は、Selectに設定する
                        if (keyData == Keys.LButton)
                        {
                            // A rejected edit keeps focus in the grid: the grid is selected and
                            // the edit ended, and returning true swallows the key so no navigation
                            // follows.
                            this.Select();
                        }
                        this.EndEdit();
                        return true;
                    }
                }
            }

            // Reached for other keys, when no editing control is open, for Vertical Enter, and for
            // an accepted LButton.
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Handles the same keys when they arrive as grid keys, for example Enter while no cell is
        /// being edited.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                IDataGridViewEditingControl control = this.EditingControl as IDataGridViewEditingControl;

                if (control != null)
                {
                    // Parsing is only checked when the arrow would stay inside the grid. On row 0,
                    // Up skips the check, and on the last row, Down skips it.
                    if ((control.EditingControlRowIndex != 0 && e.KeyCode == Keys.Up) || (control.EditingControlRowIndex != this.Rows.Count - 1 && e.KeyCode == Keys.Down))
                    {
                        BizDataGridViewEditingControlEventArgs control_args = new BizDataGridViewEditingControlEventArgs(this.EditingControl, this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex, control.EditingControlDataGridView.DefaultCellStyle);
                        this.OnEditingControlParsing(control_args);
                        if (control_args.IsMove == false)
                        {
                            // A rejected value ends the edit and consumes the arrow, so the
                            // current cell stays where it is.
                            EndEdit();
                            return true;
                        }
                    }
                }
            }
            else if ((e.KeyCode & Keys.KeyCode) == Keys.Return)
            {
                // Enter outside editing follows the same EnterMoveControl rules. With Horizonal
                // and no current cell, control breaks to the base handling.
                switch (this.EnterMoveControl)
                {
                    case EnterMoveDirection.Horizonal:
                        if (CurrentCell != null)
                        {
                            return this.SelectNextCell(CurrentCell.ColumnIndex, CurrentCell.RowIndex, true, true, true);
                        }
                        break;
                    case EnterMoveDirection.None:
                        return false;
                }
            }
            else if ((e.KeyCode & Keys.KeyCode) == Keys.Tab)
            {
                // Tab here moves focus out of the grid like the dialog-key path, but without
                // calling EndEdit first.
                Boolean foward = !(Control.ModifierKeys == Keys.Shift && (e.KeyCode & Keys.KeyCode) == Keys.Tab);

                //CellLeaveイベントの処理をすると正常に機能しなくなる
                this.CellLeave -= this.BizDataGridView_CellLeave;
                this.FindForm().SelectNextControl(this, foward, true, true, true);
                this.CellLeave += this.BizDataGridView_CellLeave;
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// 編集コントロールの値を設定します。
        /// </summary>
        /// <param name="editngControlValue">設定したい値</param>
        public void PerformEditingControlParsing(Object editngControlValue)
        {
            // Pushes a value into the current cell as if the user had typed and confirmed it. The
            // edit mode is changed only for the duration of the call and is always restored in the
            // finally block.
            DataGridViewEditMode orgEditMode = this.EditMode;

            try
            {
                //控えた値を、編集状態の時だけ動作するように変更（BeganEditはEditProgramticallyでないと動作しない）
                this.EditMode = DataGridViewEditMode.EditProgrammatically;
                // BeginEdit(false) opens the editing control without selecting its contents.
                this.BeginEdit(false);

                IDataGridViewEditingControl cntrl = this.EditingControl as IDataGridViewEditingControl;

                if (cntrl != null)
                {
                    //編集コントロールの値を更新＆DataGridViewの値を生成
                    var args = new BizDataGridViewEditingControlEventArgs(this.EditingControl, this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex, cntrl.EditingControlDataGridView.DefaultCellStyle);

                    // What is done with Value is left to the EditingControlParsing handlers that
                    // receive these args.
                    args.Value = editngControlValue;
                    this.OnEditingControlParsing(args);

                    //DataGridViewのセルの値を更新し、編集状態を解除した値を表示する
                    var cve = new DataGridViewCellEventArgs(this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex);
                    // OnCellValueChanged is raised directly, so CellValueChanged handlers run,
                    // including the NumTextBoxCell reformatting further down.
                    this.OnCellValueChanged(cve);
                }

                //フォーカスが自動的にバグるため、強制解除
                this.EndEdit();
            }
            finally
            {
                //終了時にモードを戻す
                this.EditMode = orgEditMode;
            }
        }

        /// <summary>
        /// (-1,-1) means no previous cell, so the next PerformCellMoved reports a move from (-1,-1)
        /// to the current address.
        /// </summary>
        public void ClearPreviousCellAddress()
        {
            this.prevCellAddress = new Point(-1, -1);
        }

        #endregion

        #region プロパティ
        /// <summary>
        /// 右端に行番付を描画するかどうかを取得または設定します
        /// </summary>
        [Description("表の行番号を描画するかどうか取得または設定します。")]
        [DefaultValue(false)]
        [Category("BizControls")]
        public Boolean DrawNumber
        {
            // Read by the RowPostPaint handler on every row paint.
            get { return _IsDrawNumber; }
            set { _IsDrawNumber = value; }
        }

        /// <summary>
        /// アクティブな列を着色するかどうかを取得または設定します。
        /// </summary>
        [DefaultValue(false)]
        [Description("アクティブな列を着色するかどうか取得または設定します。値をTrueに設定する際は、ColumnColor･ColorEnableも併せてご利用下さい。")]
        [Category("BizControls")]
        public Boolean ColumnPaint
        {
            get { return _IsColumnPaint; }
            // Turning painting on copies ColumnColor into the shared column style. Turning it off
            // leaves the style alone, and CellEnter then just stops assigning it.
            set
            {
                _IsColumnPaint = value;
                if (_IsColumnPaint == true)
                {
                    _ColumnCellStyle.BackColor = _ColumnColor;
                }
            }
        }

        /// <summary>
        /// アクティブな行を着色するかどうかを取得または設定します。
        /// </summary>
        [Description("アクティブな行を着色するかどうか取得または設定します。値をTrueに設定する際は、ColumnColor･ColorEnableも併せてご利用下さい。")]
        [Category("BizControls")]
        [DefaultValue(false)]
        public Boolean RowPaint
        {
            get { return _IsRowPaint; }
            // Same rule as ColumnPaint, applied to the shared row style and RowColor.
            set
            {
                _IsRowPaint = value;
                if (_IsRowPaint == true)
                {
                    _RowCellStyle.BackColor = _RowColor;
                }
            }
        }

        /// <summary>
        /// アクティブなセルを着色するかどうかを取得または設定します。
        /// </summary>
        [Description("アクティブなセルを着色するかどうか取得または設定します。")]
        [Category("BizControls")]
        [DefaultValue(false)]
        public Boolean SelectionPaint
        {

            get { return _IsSelectionPaint; }
            set
            {
                // Only takes effect at the next SelectionChanged, where the default selection back
                // colour is rewritten.
                _IsSelectionPaint = value;
            }
        }

        /// <summary>
        /// ColumnPaintプロパティを使用する際の色を取得または設定します。
        /// </summary>
        [Category("BizControls")]
        [Description("ColumnPaintプロパティを使用する際の色を取得または設定します。")]
        [TypeConverterAttribute(typeof(ColorConverter))]
        [DefaultValue(typeof(Color), "Transparent")]
        [DebuggerDisplay("{NameAndARGBValue}")]
        public Color ColumnColor
        {
            get { return _ColumnColor; }
            // The style is only updated while ColumnPaint is true. Otherwise the colour is copied
            // when ColumnPaint is later set to true, so the two may be set in either order.
            set
            {
                _ColumnColor = value;
                if (_IsColumnPaint == true)
                {
                    _ColumnCellStyle.BackColor = _ColumnColor;
                }
            }
        }

        /// <summary>
        /// RowPaintプロパティを使用する際の色を取得または設定します。
        /// </summary>
        [TypeConverterAttribute(typeof(ColorConverter))]
        [Category("BizControls")]
        [Description("RowPaintプロパティを使用する際の色を取得または設定します。")]
        [DefaultValue(typeof(Color), "Transparent")]
        [DebuggerDisplay("{NameAndARGBValue}")]
        public Color RowColor
        {
            get { return _RowColor; }
            // Same ordering rule as ColumnColor, for the row style.
            set
            {
                _RowColor = value;
                if (_IsRowPaint == true)
                {
                    _RowCellStyle.BackColor = _RowColor;
                }
            }
        }

        /// <summary>
        /// アクティブ状態のセルの色を取得または設定します。
        /// </summary>
        [TypeConverterAttribute(typeof(ColorConverter))]
        [DebuggerDisplay("{NameAndARGBValue}")]
        [Description("アクティブ状態のセルの色を取得または設定します。")]
        [Category("BizControls")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color SelectionColor
        {
            get { return _SelectionColor; }
            // Read in SelectionChanged, and only while SelectionPaint is true.
            set { _SelectionColor = value; }
        }

        /// <summary>
        /// Write-only master switch: while it is false, CellEnter and CellLeave do nothing,
        /// whatever ColumnPaint and RowPaint are set to.
        /// </summary>
        public Boolean ColorEnable
        {
            set { _IsPaint = value; }
        }

        /// <summary>
        /// 行表示の際の再描画を制御するかどうかを取得または設定します。
        /// </summary>
        [Description("行追加の際の再描画を制御するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        [Category("BizControls")]
        public Boolean DoubleBuffer
        {
            get { return _IsDoubleBuffer; }
            // Both styles are switched together, so painting and double buffering are on or off as
            // a pair.
            set
            {
                //ダブルバッファリングの有効・無効を設定する（行追加が遅くなる代わり、ちらつきの軽減）
                _IsDoubleBuffer = value;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, _IsDoubleBuffer);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, _IsDoubleBuffer);
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            // The font is copied into the shared highlight styles and both header styles, so
            // highlighted cells and headers keep the grid's font.
            set
            {
                base.Font = value;
                _ColumnCellStyle.Font = value;
                _RowCellStyle.Font = value;

                //見出し部分
                this.ColumnHeadersDefaultCellStyle.Font = value;
                this.RowHeadersDefaultCellStyle.Font = value;
            }
        }

        public IDirtyChecker DirtyChecker
        {
            get { return _Checker; }
        }

        /// <summary>
        /// EnterMoveでフォーカスが動く方向を取得または設定します。
        /// </summary>
        [Category("BizControls")]
        [Description("EnterMoveでフォーカスが動く方向を取得または設定します。")]
        [DefaultValue(EnterMoveDirection.Horizonal)]
        public EnterMoveDirection EnterMoveControl
        {
            // Defaults to Horizonal, which matches its DefaultValue attribute.
            get { return enterMoveControl; }
            set { enterMoveControl = value; }
        }

        /// <summary>
        /// This and the next two properties expose the base class's protected scroll bars as
        /// read-only values.
        /// </summary>
        public Int32 VerticalScrollBarWidth
        {
            get { return this.VerticalScrollBar.Width; }
        }

        public Int32 HorizonScrollBarHeight
        {
            get { return this.HorizontalScrollBar.Height; }
        }

        public Boolean VerticalScrollBarVisible
        {
            get { return this.VerticalScrollBar.Visible; }
        }

        /// <summary>
        /// ユーザーが編集コントロールを解除した際に発生するイベント
        /// </summary>
        public event EventHandler<BizDataGridViewEditingControlEventArgs> EditingControlParsing;

        /// <summary>
        /// The args object is returned to the caller unchanged except by handlers, and callers read
        /// IsMove or rely on Value from it after this returns.
        /// </summary>
        protected virtual void OnEditingControlParsing(BizDataGridViewEditingControlEventArgs e)
        {
            EventHandler<BizDataGridViewEditingControlEventArgs> handler = this.EditingControlParsing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// ユーザーがセルを移動した場合に発生するイベント
        /// </summary>
        public event EventHandler<BizDataGridViewCellMovedEventArgs> CellMoved;

        /// <summary>
        /// ColumnMoved and RowMoved are raised after the CellMoved handlers with the same args,
        /// even if a handler set Cancel. Example: a move from (1,2) to (3,2) raises only
        /// ColumnMoved.
        /// </summary>
        protected virtual void OnCellMoved(BizDataGridViewCellMovedEventArgs e)
        {
            EventHandler<BizDataGridViewCellMovedEventArgs> handler = this.CellMoved;
            if (handler != null)
            {
                handler(this, e);
            }

            //列移動のイベントの実行
            if (e.PreviousColumnIndex != e.NewColumnIndex)
            {
                this.OnColumnMoved(e);
            }

            //行移動のイベントの実行
            if (e.PreviousRowIndex != e.NewRowIndex)
            {
                this.OnRowMoved(e);
            }
        }

        /// <summary>
        /// Reports a move only when the current address differs from prevCellAddress.
        /// </summary>
        protected virtual void PerformCellMoved()
        {
            Point newLocation = this.CurrentCellAddress;

            if (this.prevCellAddress != newLocation)
            {
                //現在位置と移動後位置を、イベントのデータに格納する
                var e = new BizDataGridViewCellMovedEventArgs(this.prevCellAddress, newLocation);

                //セル移動時のイベントの実行
                this.OnCellMoved(e);

                // A cancelled move leaves prevCellAddress at the old cell, so the next call
                // compares against that cell again and can report the move once more.
                if (e.Cancel == false)
                {
                    this.prevCellAddress = newLocation;
                }
            }
        }

        /// <summary>
        /// ユーザーが行を移動した場合に発生するイベント
        /// </summary>
        public event EventHandler<BizDataGridViewCellMovedEventArgs> RowMoved;

        protected virtual void OnRowMoved(BizDataGridViewCellMovedEventArgs e)
        {
            // Raised only from OnCellMoved, when the row index changed.
            EventHandler<BizDataGridViewCellMovedEventArgs> handler = this.RowMoved;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// ユーザーが列を移動した場合に発生するイベント
        /// </summary>
        public event EventHandler<BizDataGridViewCellMovedEventArgs> ColumnMoved;

        protected virtual void OnColumnMoved(BizDataGridViewCellMovedEventArgs e)
        {
            // Raised only from OnCellMoved, when the column index changed.
            EventHandler<BizDataGridViewCellMovedEventArgs> handler = this.ColumnMoved;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 貼り付け時のイベント定義
        /// </summary>
        public event EventHandler<BizDataGridViewPasteEventArgs> CellPaste;

        protected virtual void OnCellPaste(BizDataGridViewPasteEventArgs e)
        {
            // Raised from the KeyDown handler. Handlers receive only the target cell position in
            // the args.
            EventHandler<BizDataGridViewPasteEventArgs> handler = this.CellPaste;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region イベント駆動系のプロシージャ

        /// <summary>
        /// Draws a 1-based number right-aligned in the row header, so row index 0 shows "1".
        /// Nothing is drawn while the row headers are hidden.
        /// </summary>
        private void BizDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                if (this.DrawNumber == true)
                {
                    if (this.RowHeadersVisible == true)
                    {
                        //RowHeaderに行番号を出す。
                        Rectangle rect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, this.RowHeadersWidth, e.RowBounds.Height);
                        // Shrinks the rectangle by 2 pixels on each side so the text does not
                        // touch the header borders.
                        rect.Inflate(-2, -2);
                        TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font, rect, e.InheritedRowStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void BizDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The selection colour is rewritten on every selection change, so toggling
                // SelectionPaint takes effect at the next change.
                if (this._IsSelectionPaint == true)
                {
                    //SelectionPaintがTrueだったら色を変える、Falseだったら既定値に設定する
                    this.DefaultCellStyle.SelectionBackColor = this._SelectionColor;
                }
                else
                {
                    this.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                }

                // This makes mouse and arrow-key moves raise CellMoved too, not only moves made by
                // SelectNextCell and SelectPreviewCell.
                this.PerformCellMoved();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A left click on a row header switches to RowHeaderSelect, and one on a column header
        /// switches to ColumnHeaderSelect. A click on a data cell leaves the mode unchanged.
        /// </summary>
        private void BizDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                //クリック時に選択モード変更
                if (e.Button == MouseButtons.Left)
                {
                    // ColumnIndex -1 also covers the top-left corner cell.
                    if (e.ColumnIndex == -1)
                    {
                        this.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                        return;
                    }
                    else
                    {
                        //ソート用の場合はここで制御する
                        for (Int32 i = 0; i < this.Columns.Count; i++)
                        {
                            // DataGridView rejects ColumnHeaderSelect while any column has
                            // Automatic sort mode, so in that case the mode is left as it is.
                            if (this.Columns[i].SortMode == DataGridViewColumnSortMode.Automatic)
                            {
                                return;
                            }
                        }
                    }

                    if (e.RowIndex == -1)
                    {
                        this.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                        return;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the highlight styles from the cell being left.
        /// </summary>
        private void BizDataGridView_CellLeave(Object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this._IsPaint == true)
                {
                    //色変え中に他のところを押されると色がとれないので、フォーカスを見る
                    if (this.Focused == true || this.EditingControl != null)
                    {
                        if (this._IsColumnPaint == true)
                        {
                            this.Columns[e.ColumnIndex].DefaultCellStyle = null;
                        }

                        if (this._IsRowPaint == true)
                        {
                            this.Rows[e.RowIndex].DefaultCellStyle = null;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Assigns the shared styles to the entered cell's column and row, so only one column and
        /// one row carry a highlight at a time.
        /// </summary>
        private void BizDataGridView_CellEnter(Object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this._IsPaint == true)
                {
                    if (this._IsColumnPaint == true)
                    {
                        //Columnに色を付ける
                        this.Columns[e.ColumnIndex].DefaultCellStyle = this._ColumnCellStyle;
                    }

                    if (this._IsRowPaint == true)
                    {
                        //Rowに色を付ける
                        this.Rows[e.RowIndex].DefaultCellStyle = this._RowCellStyle;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void BizDataGridView_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Keeps the default cell style's font in step with the grid's font whenever rows
                // are added. The ColumnAdded handler below does the same for new columns.
                this.DefaultCellStyle.Font = this.Font;
            }
            catch
            {
                throw;
            }
        }

        private void BizDataGridView_ColumnAdded(Object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                this.DefaultCellStyle.Font = this.Font;
            }
            catch
            {
                throw;
            }
        }

        #region セル移動系

        /// <summary>
        /// The handler is added each time an editing control is shown and removes itself on the
        /// first Leave, so at most one subscription is active per showing.
        /// </summary>
        private void BizDataGridView_EditingControlShowing(Object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //編集中にLeaveイベントでCellLeaveイベントが動作しない時がある為、カスタムLeaveイベントに置き換える
            e.Control.Leave += EditingControl_Leave;
        }

        /// <summary>
        /// Turns a mouse click that takes focus from the editing control into the LButton path of
        /// ProcessDialogKey.
        /// </summary>
        private void EditingControl_Leave(Object sender, EventArgs e)
        {
            ((Control)sender).Leave -= this.EditingControl_Leave;

            //パソコンはクリックに反応する前にフォーカス移動を行うので、左クリックは除外
            if (MouseButtons == MouseButtons.Left)
            {
                // The parsing handlers then decide. If they reject the value, the grid takes focus
                // back and the edit is ended.
                ProcessDialogKey(Keys.LButton);
            }
        }

        /// <summary>
        /// 行本体のコレクションの要素に変更があった場合に発生します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rows_CollectionChanged(Object sender, CollectionChangeEventArgs e)
        {
            //初期化がRefreshなのでRefreshで初期化する
            if (e.Action == CollectionChangeAction.Refresh)
            {
                // After a Refresh of the row collection, the previous address is cleared, so the
                // next move is reported from (-1,-1).
                this.ClearPreviousCellAddress();
            }
        }
        #endregion
        #region 貼り付け系

        /// <summary>
        /// Only raises CellPaste for Ctrl+V or Shift+Insert. Handlers of that event receive the
        /// current cell position in the args.
        /// </summary>
        private void BizDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // ctrl+v or shift+Insertの場合
            if ((e.Control == true && e.KeyCode == Keys.V) || (e.Shift == true && e.KeyCode == Keys.Insert))
            {
                // With no current cell there is no target, so no event is raised.
                if (CurrentCell == null)
                {
                    return;
                }

                BizDataGridViewPasteEventArgs args = new BizDataGridViewPasteEventArgs(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
                this.OnCellPaste(args);
            }
        }
        #endregion
        #region NumTextBoxCell用（カスタムセル実装時は削除してください）
        /// <summary>
        /// Reformats numeric cells after their value changes. Header cells with a negative index
        /// are ignored.
        /// </summary>
        private void BizDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (this[e.ColumnIndex, e.RowIndex] is BizDataGridViewNumTextBoxCell)
                {
                    // The handler detaches itself while ChangeFormat runs, so a value change made
                    // during reformatting cannot re-enter it.
                    this.CellValueChanged -= this.BizDataGridView_CellValueChanged;
                    ((BizDataGridViewNumTextBoxCell)this[e.ColumnIndex, e.RowIndex]).ChangeFormat();
                    this.CellValueChanged += this.BizDataGridView_CellValueChanged;
                }
            }
        }
        #endregion
        #endregion



    }

    //以下はデザインが面倒そうだったので、ただのフィールド　（元々継承だけど、vs2005はソースの移植がメインなので）
    partial class BizDataGridView
    {
        //画面デザイン用
        #region Windows フォーム デザイナによって生成されたコード

        /// <summary>
        /// 必要なメソッド。このメソッドの内容をコード エディタで
        /// 変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(240, 150);
            this.dataGridView1.TabIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
        }

        #endregion

        #region コンポーネント デザイナで生成されたフィールド

        /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container, when one exists, before the base grid.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 隠れプロパティのイベント用フィールド

        private System.Windows.Forms.DataGridView dataGridView1;

        private Boolean _IsDrawNumber;
        private Boolean _IsColumnPaint;
        private Boolean _IsRowPaint;
        private Boolean _IsSelectionPaint;
        private Color _ColumnColor;
        private Color _RowColor;
        private Color _SelectionColor;
        /// <summary>
        /// The two style objects shared with the active row and column. They are created once in
        /// InitializeVariable and never replaced.
        /// </summary>
        private DataGridViewCellStyle _RowCellStyle;
        private DataGridViewCellStyle _ColumnCellStyle;

        //初期化処理
        private Boolean _IsPaint;
        /// <summary>
        /// Mirrors the two ControlStyles flags set by the DoubleBuffer property.
        /// </summary>
        private Boolean _IsDoubleBuffer;
        private IDirtyChecker _Checker;

        /// <summary>
        /// The initial value matches the DefaultValue on EnterMoveControl.
        /// </summary>
        private EnterMoveDirection enterMoveControl = EnterMoveDirection.Horizonal;
        /// <summary>
        /// The last reported current-cell address. (-1,-1) means none, as set here and by
        /// ClearPreviousCellAddress.
        /// </summary>
        private Point prevCellAddress = new Point(-1, -1);
        #endregion
    }
}
