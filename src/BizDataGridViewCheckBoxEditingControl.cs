using System;
using System.Windows.Forms;

namespace BizControls
{
	/// <summary>
	/// BizDataGridViewCell 内に表示するためのCheckBox。
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class BizDataGridViewCheckBoxEditingControl : BizControls.BizCheckBox, IDataGridViewEditingControl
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
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.BackColor = dataGridViewCellStyle.BackColor;
			switch (dataGridViewCellStyle.Alignment)
			{
				case DataGridViewContentAlignment.TopLeft:
					this.TextAlign = System.Drawing.ContentAlignment.TopLeft;
					break;
				case DataGridViewContentAlignment.MiddleLeft:
					this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					break;
				case DataGridViewContentAlignment.BottomLeft:
					this.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					break;
				case DataGridViewContentAlignment.TopCenter:
					this.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					break;
				case DataGridViewContentAlignment.MiddleCenter:
					this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					break;
				case DataGridViewContentAlignment.BottomCenter:
					this.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
					break;
				case DataGridViewContentAlignment.TopRight:
					this.TextAlign = System.Drawing.ContentAlignment.TopRight;
					break;
				case DataGridViewContentAlignment.MiddleRight:
					this.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					break;
				case DataGridViewContentAlignment.BottomRight:
					this.TextAlign = System.Drawing.ContentAlignment.BottomRight;
					break;
				default:
					// Falls back to centred text before throwing, so the control is left in a
					// usable state even if the caller catches the exception.
					this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					throw new ArgumentException("未定義の表示位置が設定されました。", "dataGridViewCellStyle.Alignment");
			}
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
				return this.Checked;
			}
			set
			{
				// A null value throws here; setting the value also marks the current cell dirty
				// through the call below and again through OnCheckedChanged.
				this.Checked = (bool)value;
				NotifyDataGridViewOfValueChange();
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
			// Modifier bits are masked off, so Shift+Left is handled the same as Left.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Return:
					return true;
				case Keys.Right:
					return true;
				case Keys.Left:
					return true;
				case Keys.Home:
				case Keys.End:
					return true;
				case Keys.Prior:
				case Keys.Next:
					// Page keys stay with this control only once its value has changed; otherwise
					// they fall through to the grid's wish.
					if (_IsValueChanged)
					{
						return true;
					}
					break;
				case Keys.Delete:
					return true;
				case Keys.Up:
				case Keys.Down:
					// Up and Down are always handed to the grid when it wants them.
					break;
			}
			// For keys not decided above, the control takes the key only when the grid does not
			// want it.
			return !dataGridViewWantsInputKey;
		}

		/// <summary>
		/// 編集パネルに使用するカーソルを取得します。
		/// </summary>
		public Cursor EditingPanelCursor
		{
			get
			{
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
			// The formatted value reported to the grid is the checked state, as
			// EditingControlFormattedValue returns.
			return this.Checked;
		}

		/// <summary>
		/// 編集用に新しく表示されるコントロールを準備します。
		/// </summary>
		/// <param name="selectAll"></param>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		/// <summary>
		/// 編集コントロールの値が変更されたとき、編集コントロールを未使用セルから編集用セルへ設定しなおす必要があるかどうかを示す値を取得します。
		/// </summary>
		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}

		#region コンストラクタ

		/// <summary>
		/// BizDataGridViewCheckBoxEditingControl クラスのインスタンスを初期化します。
		/// </summary>
		public BizDataGridViewCheckBoxEditingControl()
			: base()
		{
			return;
		}

		#endregion

		/// <summary>
		/// 値が変更されたことをDataGridViewに通知します。
		/// </summary>
		protected virtual void NotifyDataGridViewOfValueChange()
		{
			// The flag is set even when no grid is attached, so a later attach still sees a
			// pending change.
			_IsValueChanged = true;
			if (_DataGridView != null)
			{
				_DataGridView.NotifyCurrentCellDirty(true);
			}
		}

		/// <summary>
		/// Textプロパティ値が変更されたときに発生するイベントを処理します。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			NotifyDataGridViewOfValueChange();
		}

		/// <summary>
		/// Checkedプロパティ値が変更されたときに発生するイベントを処理します。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			NotifyDataGridViewOfValueChange();
		}
	}
}
