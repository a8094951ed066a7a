/*
 * Text box cell that stores input limits (a byte length and on/off flags for kinds of characters),
 * change detection, highlight, Enter-move and IME settings, and passes them to its editor.
 * EditType makes the grid use a BizDataGridViewTextBoxEditingControl, and InitializeEditingControl
 * copies the cell's settings onto that control and loads its text from Value. When an edit is
 * committed, ParseFormattedValue first compares the entered text with the owning column's
 * InitValue and reports a difference to the grid's IDirtyChecker. OnEnter can switch the grid's
 * IME mode, and Clone carries every setting over so cells made from a template keep them.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace BizControls
{
	/// <summary>
	/// DataGridViewに表示されるTextBoxを表すセルです。
	/// </summary>
	public class BizDataGridViewTextBoxCell : DataGridViewTextBoxCell, IDataGridViewCellMovable
	{
		#region フィールド

		/// <summary>
		/// 入力可能な文字長（バイト単位）
		/// </summary>
		private int _MaxByteLength = 0;

		/// <summary>
		/// 英大文字入力の可否
		/// </summary>
		private bool _InputAlphaUpper = true;

		/// <summary>
		/// 英小文字入力の可否
		/// </summary>
		private bool _InputAlphaLower = true;
		
		/// <summary>
		/// 半角数字入力の可否
		/// </summary>
		private bool _InputNumeric = true;

		/// <summary>
		/// 半角カタカナ入力の可否
		/// </summary>
		private bool _InputKanaHalf = true;

		/// <summary>
		/// 全角入力の可否
		/// </summary>
		private bool _Input2Byte = true;

		/// <summary>
		/// 記号入力の可否
		/// </summary>
		private bool _InputSymbol = true;

		/// <summary>
		/// 空白入力の可否
		/// </summary>
		private bool _InputSpace = true;

		/// <summary>
		/// 初期値
		/// </summary>
		private string _InitValue;

		/// <summary>
		/// 変化検知のステータス
		/// </summary>
		private bool _IsDirtyCheck = false;

		/// <summary>
		/// フォーカス取得時に全選択するか
		/// </summary>
		private bool _IsHighLight = false;

		/// <summary>
		/// Enterで移動するか
		/// </summary>
		private bool _IsEnterMove = false;

		/// <summary>
		/// 切替可否
		/// </summary>
		private bool _IsImeControl = false;

		/// <summary>
		/// 現在のIMEモード
		/// </summary>
		private ImeMode _DefaultIme;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// BizDataGridViewTextBoxCell クラスのインスタンスを初期化します。
		/// </summary>
		public BizDataGridViewTextBoxCell()
			: base()
		{
			// Sets the working defaults; _InitValue stays null and _DefaultIme stays at its type's
			// default, since neither is assigned there.
			this.InitializeVariable();
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 入力可能な最大の文字長をバイト数単位で取得、設定を行います。
		/// </summary>
		[DefaultValue(65535)]
		[Description("入力可能な最大の文字長をバイト数単位で取得または設定します。")]
		[Category("BizControls")]
		public int MaxByteLength
		{
			get
			{
				return this._MaxByteLength;
			}
			set
			{
				// Zero and up are stored; a negative value throws. For example 0 is accepted,
				// while -1 fails the value > -1 test and raises ArgumentOutOfRangeException.
				if (value > -1)
				{
					if (this._MaxByteLength != value)
					{
						this._MaxByteLength = value;
					}
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("'" + value.ToString() + "' の値は 'MaxByteLength' に対して有効ではありません。'MaxByteLength' は 0 以上でなければなりません。パラメータ名: MaxByteLength");
				}
			}
		}

		/// <summary>
		/// 英大文字入力の可否を取得する、設定を行います。
		/// </summary>
		[Description("英大文字入力の可否を取得または設定します。")]
		[DefaultValue("True")]
		[Category("BizControls")]
		public bool InputAlphaUpper
		{
			get
			{
				return this._InputAlphaUpper;
			}
			set
			{
				if (this._InputAlphaUpper != value)
				{
					this._InputAlphaUpper = value;
				}
			}
		}

		/// <summary>
		/// 英小文字入力の可否を取得する、設定を行います。
		/// </summary>
		[DefaultValue("True")]
		[Description("英小文字入力の可否を取得または設定します。")]
		[Category("BizControls")]
		public bool InputAlphaLower
		{
			get
			{
				return this._InputAlphaLower;
			}
			set
			{
				if (this._InputAlphaLower != value)
				{
					this._InputAlphaLower = value;
				}
			}
		}

		/// <summary>
		/// 半角数字入力の可否を取得、設定を行います。
		/// </summary>
		[Description("数字入力の可否を取得または設定します。")]
		[DefaultValue("True")]
		[Category("BizControls")]
		public bool InputNumeric
		{
			get
			{
				return this._InputNumeric;
			}
			set
			{
				if (this._InputNumeric != value)
				{
					this._InputNumeric = value;
				}
			}
		}

		/// <summary>
		/// 半角カタカナ入力の可否を取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[Description("半角ｶﾅ入力の可否を取得または設定します。")]
		[DefaultValue("True")]
		public bool InputKanaHalf
		{
			get
			{
				return this._InputKanaHalf;
			}
			set
			{
				if (this._InputKanaHalf != value)
				{
					this._InputKanaHalf = value;
				}
			}
		}

		/// <summary>
		/// 全角入力の可否を取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[Description("全角文字入力の可否を取得または設定します。")]
		[DefaultValue("True")]
		public bool Input2Byte
		{
			get
			{
				return this._Input2Byte;
			}
			set
			{
				if (this._Input2Byte != value)
				{
					this._Input2Byte = value;
				}
			}
		}

		/// <summary>
		/// 記号入力の可否を取得、設定を行います。
		/// </summary>
		[DefaultValue("True")]
		[Category("BizControls")]
		[Description("記号入力の可否を取得または設定します。")]
		public virtual bool InputSymbol
		{
			// Unlike the other flags this property is virtual, so Clone and
			// InitializeEditingControl, which read it through this.InputSymbol, pick up an
			// override in a derived cell.
			get
			{
				return this._InputSymbol;
			}
			set
			{
				if (this._InputSymbol != value)
				{
					this._InputSymbol = value;
				}
			}
		}

		/// <summary>
		/// 空白入力の可否を取得、設定を行います。
		/// </summary>
		[Description("空白入力の可否を取得または設定します。")]
		[Category("BizControls")]
		[DefaultValue("True")]
		public bool InputSpace
		{
			get
			{
				return this._InputSpace;
			}
			set
			{
				if (this._InputSpace != value)
				{
					this._InputSpace = value;
				}
			}
		}

		/// <summary>
		/// 変化検知を行うための初期値を取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[DefaultValue("")]
		[Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
		public string InitValue
		{
			get
			{
				// Only an empty string triggers the lazy capture; a null _InitValue is returned as
				// null. The first read then fixes the value to the cell's current Value, so later
				// edits to the cell no longer change it; while Value is null it reads as "".
				if (this._InitValue == "")
				{
					// 初回
					this._InitValue = System.Convert.ToString(this.Value);
				}
				return this._InitValue;
			}
			set
			{
				this._InitValue = value;
			}
		}

		/// <summary>
		/// 入力値の変化を検知するかどうかを取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[DefaultValue("False")]
		[Description("入力値の変化を検知するかどうかを取得または設定します。")]
		public bool DirtyCheck
		{
			get
			{
				return this._IsDirtyCheck;
			}
			set
			{
				this._IsDirtyCheck = value;
			}
		}

		/// <summary>
		/// フォーカス取得時、文字列を全選択状態にするかどうかを取得、設定を行います。
		/// </summary>
		[Description("フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。")]
		[DefaultValue("False")]
		[Category("BizControls")]
		public bool HighLight
		{
			get
			{
				return this._IsHighLight;
			}
			set
			{
				this._IsHighLight = value;
			}
		}

		/// <summary>
		/// Enter時、フォーカス移動するかどうかを取得、設定を行います。
		/// </summary>
		[Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。")]
		[DefaultValue("False")]
		[Category("BizControls")]
		public bool EnterMove
		{
			get
			{
				return this._IsEnterMove;
			}
			set
			{
				this._IsEnterMove = value;
			}
		}

		/// <summary>
		/// IME設定の可否を取得、設定を行います。
		/// </summary>
		[DefaultValue("False")]
		[Description("ImeModeプロパティで設定した値を維持するかどうか取得または設定します。")]
		[Category("BizControls")]
		public bool IMEControl
		{
			get
			{
				return this._IsImeControl;
			}
			set
			{
				this._IsImeControl = value;
			}
		}

		/// <summary>
		/// Ime設定を取得、設定を行います。
		/// </summary>
		[Category("BizControls")]
		[Description("コントロールの IME (Input Method Editor) モードを取得または設定します。")]
		[DefaultValue("NoControl")]
		public ImeMode IMEMode
		{
			get
			{
				return this._DefaultIme;
			}
			set
			{
				this._DefaultIme = value;
			}
		}

		/// <summary>
		/// Tells the grid which control type to create for editing; InitializeEditingControl only
		/// configures the control when it is of this type.
		/// </summary>
		public override System.Type EditType
		{
			get
			{
				return typeof(BizDataGridViewTextBoxEditingControl);
			}
		}

		/// <summary>
		/// Enter時、セルを移動するかどうかを取得、設定を行います。
		/// </summary>
		public bool IsMove
		{
			// IsMove and EnterMove read and write the same field, so changing either changes both.
			get
			{
				return this.EnterMove;
			}
			set
			{
				this.EnterMove = value;
			}
		}

		#endregion

		#region メソッド

		#region 変数初期化

		/// <summary>
		/// 変数の初期化を行います。
		/// </summary>
		private void InitializeVariable()
		{
			// Replaces the field initializer's 0 with 65535, the value the DefaultValue attribute
			// declares; the other assignments repeat the initializers.
			this._MaxByteLength = 65535;

			this._InputAlphaUpper = true;
			this._InputAlphaLower = true;
			this._InputNumeric = true;
			this._InputKanaHalf = true;
			this._Input2Byte = true;
			this._InputSymbol = true;
			this._InputSpace = true;

			this._IsHighLight = false;
			this._IsEnterMove = false;

			this._IsDirtyCheck = false;

			this._IsImeControl = false;
		}
		#endregion

		#region 複製
		/// <summary>
		/// 指定した DataGridViewCell と同じプロパティを持つ,新しいDataGridViewCellを生成します。
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// Every setting of this class is copied onto the base clone, so cells the grid creates
			// from a column's template get the template's limits and flags.
			BizDataGridViewTextBoxCell c = (BizDataGridViewTextBoxCell)base.Clone();
			c.DirtyCheck = this.DirtyCheck;
			c.EnterMove = this.EnterMove;
			c.HighLight = this.HighLight;
			c.IMEControl = this.IMEControl;
			c.IMEMode = this.IMEMode;
			// Reading InitValue runs its getter on the source cell: if the source holds an empty
			// string it first captures the source's current Value, so cloning also fixes the
			// source's initial value.
			c.InitValue = this.InitValue;
			c.Input2Byte = this.Input2Byte;
			c.InputAlphaLower = this.InputAlphaLower;
			c.InputAlphaUpper = this.InputAlphaUpper;
			c.InputKanaHalf = this.InputKanaHalf;
			c.InputNumeric = this.InputNumeric;
			c.InputSpace = this.InputSpace;
			c.InputSymbol = this.InputSymbol;
			// Goes through the validating setter; the source value is at least 0, so it is never
			// rejected.
			c.MaxByteLength = this.MaxByteLength;
			c.HighLight = this.HighLight;

			return c;
		}
		#endregion

		#region 入力変化検知
		/// <summary>
		/// 入力変化検知を行います。
		/// </summary>
		/// <param name="formattedValue">入力値</param>
		private void OnDirtyCheck(object formattedValue)
		{
			// 変化検知の有効時
			if (((BizDataGridViewTextBoxColumn)this.OwningColumn).DirtyCheck)
			{
				// BizDataGridViewから、変化検知を行っているか取得する
				IDirtyChecker checker = ((BizDataGridView)this.DataGridView).DirtyChecker;
				// A grid without a checker skips detection. The casts above need the owning column
				// to be a BizDataGridViewTextBoxColumn and the grid a BizDataGridView, and throw
				// otherwise.
				if (checker != null)
				{
					// Compares the entered text with the column's InitValue, not this cell's, by
					// string value: with InitValue "abc", entering "abc" reports nothing and "abd"
					// calls OnDetectDirt. Returning to the original text makes no call to the
					// checker.
					if ((string)formattedValue != ((BizDataGridViewTextBoxColumn)this.OwningColumn).InitValue)
					{
						checker.OnDetectDirt();
					}
					// checkerのフォーム変更時のイベントを発生させる。

				}
			}
		}
		#endregion

		/// <summary>
		/// DataGridViewテキストボックスセルを、指定して参照する列に基づいて初期化します。
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="initialFormattedValue"></param>
		/// <param name="dataGridViewCellStyle"></param>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{

			// BasesのInitializeEditingControlメソッドでセルからDataGridViewから編集コントロールを参照する
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// A null owning column passes this cast and is caught by the check below; a column of
			// another type throws here.
			BizDataGridViewTextBoxColumn ParentColumn = (BizDataGridViewTextBoxColumn)this.OwningColumn;
			
			// The base call has already attached the grid's editing control; as yields null when
			// that control is some other type, and then the cell's settings are not applied.
			BizDataGridViewTextBoxEditingControl editControl = this.DataGridView.EditingControl as BizDataGridViewTextBoxEditingControl;
			// 編集コントロールがBizDataGridViewTextBoxEditingControlコントロールでなければ終了
			if (editControl == null)
			{
				return;
			}

			BizDataGridViewTextBoxColumn column = this.OwningColumn as BizDataGridViewTextBoxColumn;
			if (column == null)
			{
				return;
			}


			// 編集コントロールのプロパティを設定
			editControl.Input2Byte = this.Input2Byte;
			editControl.InputAlphaLower = this.InputAlphaLower;
			editControl.InputAlphaUpper = this.InputAlphaUpper;
			editControl.InputKanaHalf = this.InputKanaHalf;
			editControl.InputNumeric = this.InputNumeric;
			editControl.InputSpace = this.InputSpace;
			editControl.InputSymbol = this.InputSymbol;
			// The limits go to the editor each time editing starts, since the grid can reuse one
			// editing control for cells with different settings.
			editControl.MaxByteLength = this.MaxByteLength;

			// The editor's TabStop is driven by EnterMove, so with EnterMove off the editor is not
			// a tab stop.
			editControl.TabStop = this.EnterMove;
			editControl.HighLight = this.HighLight;
			// The editor's own IMEControl is always turned off and only its ImeMode comes from the
			// cell; the cell's IMEControl flag is acted on in OnEnter, against the grid.
			editControl.IMEControl = false;
			editControl.ImeMode = this.IMEMode;

			// TextプロパティにさえDataGridViewTextBoxCellにコントロールと挿入テキストをセットすれば良い
			if (this.Value != null)
			{
				// Replaces the text the base call set from initialFormattedValue: the editor shows
				// Value.ToString() without the cell style's formatting, and an empty string when
				// Value is null.
				editControl.Text = this.Value.ToString();
			}
			else
			{
				editControl.Text = string.Empty;
			}
		}

		/// <summary>
		/// セルがアクティブになると、IMEを設定する
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="throughMouseClick"></param>
		protected override void OnEnter(int rowIndex, bool throughMouseClick)
		{
			// モード維持変更する場合
			if (this.IMEControl)
			{
				// 指定の値に変更する
				this.DataGridView.ImeMode = ((BizDataGridViewTextBoxCell)this.DataGridView.Columns[this.ColumnIndex].CellTemplate).IMEMode;
			}

			// With IMEControl on, the grid's ImeMode has just been taken from the column
			// template's IMEMode, not this cell's, before the base handler runs; with it off the
			// grid's mode is left alone.
			base.OnEnter(rowIndex, throughMouseClick);
		}

		/// <summary>
		/// DataGridViewが編集モードを終了する時,現在の書式表現を他の形式に変換するためにセルから呼ばれます。
		/// </summary>
		/// <param name="formattedValue"></param>
		/// <param name="cellStyle"></param>
		/// <param name="formattedValueTypeConverter"></param>
		/// <param name="valueTypeConverter"></param>
		/// <returns></returns>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			// 入力変化検知
			OnDirtyCheck(formattedValue);

			// Detection runs before parsing, so a change is reported even when the base parse then
			// fails; OnDirtyCheck casts the formatted value to string.
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}

		#endregion

	}
}
