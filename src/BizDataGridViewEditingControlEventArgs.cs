/*
 * Carries, as event data, a grid cell's editing control together with that cell's row index,
 * column index and inherited style, all fixed by the constructor. Value reads and writes the
 * entered value through the control itself, so a handler sees and changes the live input rather
 * than a copy. IsMove starts true and, like Value, can be set by a handler.
 */
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// 列の入力コントロールを表すクラス
    /// </summary>
    public class BizDataGridViewEditingControlEventArgs:System.EventArgs
    {
        #region 変数

        /// <summary>
        /// 現在有効な入力コントロールそのものを格納する変数
        /// </summary>
        protected Control _Control;

        /// <summary>
        /// 選択されているセルのデータグリッドビューのスタイル
        /// </summary>
        private DataGridViewCellStyle _InheritedCellStyle;

        /// <summary>
        /// フォーカスが移動するかどうか
        /// </summary>
        private bool _IsMove = true;

        /// <summary>
        /// Row index of the edited cell, set only by the constructor.
        /// </summary>
        private int _RowIndex;

        /// <summary>
        /// アクティブなDataGridViewに対する列インデックスを格納する変数
        /// </summary>
        private int _ColumnIndex;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しくクラスインスタンスを初期化するコンストラクタ
        /// </summary>
        public BizDataGridViewEditingControlEventArgs(Control control, int rowIndex, int columnIndex, DataGridViewCellStyle inheritedCellStyle)
        {
            // The values are stored as given, without checks. A null control makes the first use
            // of Value throw NullReferenceException, because a null control fails the interface
            // test and reaches the Text branch.
            this._Control = control;
            this._RowIndex = rowIndex;
            this._ColumnIndex = columnIndex;
            this._InheritedCellStyle = inheritedCellStyle;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// キー押下などでフォーカスが移動しないようにするかどうかを設定する
        /// </summary>
        public bool IsMove
        {
            get
            {
                return _IsMove;
            }
            set
            {
                _IsMove = value;
            }
        }

        /// <summary>
        /// 選択されているセルのデータグリッドビューのスタイルを保持する変数
        /// </summary>
        public DataGridViewCellStyle InheritedCellStyle
        {
            get
            {
                return _InheritedCellStyle;
            }
        }

        /// <summary>
        /// 選択セルの行インデックスを返すプロパティ
        /// </summary>
        public int RowIndex
        {
            get
            {
                return this._RowIndex;
            }
        }

        /// <summary>
        /// 選択セルの列インデックスを返すプロパティ
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return this._ColumnIndex;
            }
        }

        /// <summary>
        /// 入力値を取得するための変数
        /// </summary>
        public object Value
        {
            get
            {
                // A control that implements IDataGridViewEditingControl gives its
                // EditingControlFormattedValue, whose type depends on that control. Any other
                // control gives its Text string.
                object result = null;

                // IDataGridViewEditingControlであれば書式設定済みの値を使う
                if (this._Control is IDataGridViewEditingControl)
                {
                    result = ((IDataGridViewEditingControl)this._Control).EditingControlFormattedValue;
                }
                else
                {
                    result = this._Control.Text;
                }

                return result;
            }
            set
            {
                // IDataGridViewEditingControlであれば書式設定済みの値に設定する
                if (this._Control is IDataGridViewEditingControl)
                {
                    ((IDataGridViewEditingControl)this._Control).EditingControlFormattedValue = value;
                }
                else
                {
                    // On a plain control the value must be a string or null. Any other type throws
                    // InvalidCastException from this cast.
                    this._Control.Text = (string)value;
                }
            }
        }

        #endregion
    }
}
