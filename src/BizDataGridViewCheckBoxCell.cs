using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace BizControls
{
    /// <summary>
    /// BizDataGridViewCheckBoxCellクラス
    /// </summary>
    /// <remarks>
    /// BizDataGridViewCheckBoxCell
    /// </remarks>
    public class BizDataGridViewCheckBoxCell : DataGridViewCheckBoxCell, IDataGridViewCellMovable
    {

        #region クラス変数

        /// <summary>
        /// 入力初期値
        /// </summary>
        /// <remarks>
        /// 入力初期値
        /// </remarks>
        private bool booInitValue;

        /// <summary>
        /// 入力変更チェック
        /// </summary>
        /// <remarks>
        /// 入力変更チェック
        /// </remarks>
        private bool booDirtyCheck;

        /// <summary>
        /// Enter移動
        /// </summary>
        /// <remarks>
        /// Enter移動
        /// </remarks>
        private bool booEnterMove;

        #endregion
        #region パブリックメソッド

        /// <summary>
        /// 初期状態を保持
        /// </summary>
        /// <value>true,false</value>
        /// <returns>true,false</returns>
        /// <remarks>
        /// 初期状態を保持
        /// </remarks>
        [Category("BizControls"), Description("入力値の変化を検知するために使用する初期値です。"), DefaultValue(false)]
        public bool InitValue
        {
            // The value the cell's state is compared against for change detection is read from the
            // owning column's InitValue, not from this property, so setting it here alone does not
            // change what counts as a change.
            set { booInitValue = value; }
            get { return booInitValue; }
        }

        /// <summary>
        /// 入力変更チェック
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>
        /// 入力変更チェック
        /// </remarks>
        [Category("BizControls"), DefaultValue("False"), Description("入力値の変化を検知するかどうかを指定します。")]
        public bool DirtyCheck
        {
            // OnDirtyCheck reads DirtyCheck from the owning column, so this cell-level flag only
            // carries through Clone and does not decide whether changes are reported.
            set { booDirtyCheck = value; }
            get { return booDirtyCheck; }
        }

        /// <summary>
        /// Enter移動
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>
        /// Enter移動
        /// </remarks>
        [Category("BizControls"), DefaultValue("False"), Description("Enterキー押下時、フォーカス移動するかどうかを指定します。")]
        public bool EnterMove
        {
            // Copied onto the editing control as its TabStop when editing starts.
            set { booEnterMove = value; }
            get { return booEnterMove; }
        }

        #endregion

        #region Overrideメソッド

        /// <summary>
        /// EditType
        /// </summary>
        /// <value>typeof(BizDataGridViewCheckBoxEditingControl)</value>
        /// <returns>typeof(BizDataGridViewCheckBoxEditingControl)</returns>
        /// <remarks>
        /// EditType
        /// </remarks>
        public override Type EditType
        {
            get
            {
                // The grid creates an instance of this type as the editing control; the cell casts
                // it back and skips initialisation when the cast fails.
                return typeof(BizDataGridViewCheckBoxEditingControl);
            }
        }

        /// <summary>
        /// クローン
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// クローン
        /// </remarks>
        public override object Clone()
        {
            // base.Clone copies the standard cell state; the three custom flags must be copied by
            // hand or template cells would lose them when new rows are created.
            BizDataGridViewCheckBoxCell checkCell = (BizDataGridViewCheckBoxCell)base.Clone();
            checkCell.DirtyCheck = DirtyCheck;
            checkCell.EnterMove = EnterMove;
            checkCell.InitValue = InitValue;
            return checkCell;
        }

        /// <summary>
        /// 移動有無
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>
        /// 移動有無
        /// </remarks>
        public bool IsMove
        {
            // Alias of EnterMove; both read and write the same field.
            set { EnterMove = value; }
            get { return EnterMove; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks>
        /// BizDataGridViewCheckBoxCellのコンストラクタ
        /// </remarks>
        public BizDataGridViewCheckBoxCell()
        {
            // Enter移動
            booEnterMove = false;

            // 変更チェック
            booDirtyCheck = false;

            // Two-state only, so Value is always treated as a bool and the casts in OnClick and
            // OnDirtyCheck rely on this.
            ThreeState = false;
        }

        /// <summary>
        /// 変化検知（フォーカスアウト時）
        /// </summary>
        /// <param name="formattedValue"></param>
        /// <returns></returns>
        /// <remarks>
        /// 変化検知（フォーカスアウト時）
        /// </remarks>
        private void OnDirtyCheck(object formattedValue)
        {
            // 検知設定がTrueの場合
            if (((BizDataGridViewCheckBoxColumn)OwningColumn).DirtyCheck)
            {
                // 変更検知アラーム
                IDirtyChecker checker = ((BizDataGridView)DataGridView).DirtyChecker;
                // アラート対象の場合
                if (checker != null)
                {
                    // 変更チェック
                    if ((bool)formattedValue != ((BizDataGridViewCheckBoxColumn)OwningColumn).InitValue)
                    {
                        // Fires whenever the value differs from the column's initial value, so
                        // toggling back and forth reports again on each differing toggle;
                        // returning to the initial value reports nothing.
                        checker.OnDetectDirt();
                    }
                }
            }

        }

        /// <summary>
        /// エディットコントロール初期化
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        /// <remarks>
        /// エディットコントロール初期化
        /// </remarks>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {

            // Editing control + handling events
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // Direct cast: throws if the cell sits in a column of another type, before the safe
            // checks below run.
            BizDataGridViewCheckBoxColumn checkColumn = (BizDataGridViewCheckBoxColumn)OwningColumn;

            BizDataGridViewCheckBoxEditingControl ctl = DataGridView.EditingControl as BizDataGridViewCheckBoxEditingControl;
            if (ctl == null)
                return;

            BizDataGridViewCheckBoxColumn column = this.OwningColumn as BizDataGridViewCheckBoxColumn;
            if (column == null)
                return;

            // Focus stops on the editing control only when Enter movement is enabled.
            ctl.TabStop = EnterMove;
            // Throws if Value is null; a cell whose Value was never set must not reach editing.
            ctl.Checked = (bool)Value;
        }

        /// <summary>
        /// OnEnterイベント
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="throughMouseClick"></param>
        /// <returns></returns>
        /// <remarks>
        /// 入りチェック
        /// </remarks>
        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
        }

        /// <summary>
        /// OnClickイベント
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        /// <remarks>
        /// クリックイベント。初期値にTrue、Null時はTrueを返却。他、バリューをTrueの時はFalse、Falseの時はTrueで返却
        /// </remarks>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            // Read-only cells still pass the click to the base so grid events continue to fire.
            if (!ReadOnly)
            {
                // A null or database-null Value becomes checked on first click rather than
                // unchecked.
                if (Value == null || Value == DBNull.Value)
                {
                    //コントロールの値が無い場合は、 初期値をTrueに
                    Value = true;
                }
                else
                {
                    //Not（自身のTrue・False）を返却
                    Value = !(bool)Value;
                }

                //入力値を監視
                OnDirtyCheck(Value);
            }
            // The base click runs after the value has already been flipped and checked for change.
            base.OnClick(e);

        }

        /// <summary>
        /// 表示値を解析し、入力値の変化を検知
        /// </summary>
        /// <param name="formattedValue"></param>
        /// <param name="cellStyle"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="valueTypeConverter"></param>
        /// <returns></returns>
        /// <remarks>
        /// 入力値の変化を検知した後、表示値をセルの値に変換するメソッド
        /// </remarks>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {

            //入力値を監視
            OnDirtyCheck(formattedValue);

            // Change detection runs before parsing, on the raw formatted value; this assumes the
            // formatted value is a bool.
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        /// <summary>
        /// 未編集の値を返却
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>
        /// 未編集の値を返却 false
        /// </remarks>
        public override object DefaultNewRowValue
        {
            get
            {
                // New rows start unchecked, giving OnClick a non-null value to flip.
                return false;
            }
        }

        #endregion

    }
}
