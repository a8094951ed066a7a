/*
 * A DataGridView text cell for numeric input that holds its own formatting settings and copies
 * them onto its editing control when editing begins. The settings are integer and decimal digit
 * counts, comma grouping, a value range, a currency symbol and its position, colours,
 * Enter-to-move and null allowance. Setting the decimal digits or comma display rebuilds a .NET
 * custom numeric format string through ChangeFormat, which then rewrites the stored Value with the
 * currency symbol through AddCurrencySymbol. Changing the symbol or its position first strips the
 * old symbol from Value, so Value holds display text that includes the symbol. When an edit is
 * parsed, the entered text is compared with the owning column's InitValue, and any difference is
 * reported to the grid's dirty checker.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BizControls
{
    /// <summary>
    /// BizDataGridViewNumTextboxCell Class - New
    /// </summary>
    public class BizDataGridViewNumTextBoxCell : DataGridViewTextBoxCell, IDataGridViewCellMovable
    {
        #region フィールド
        /// <summary>
        /// Passed to the editing control only; it plays no part in the format string built by
        /// ChangeFormat.
        /// </summary>
        private int lengthInteger;
        /// <summary>
        /// Number of zeros after the decimal point in the format; 0 or less gives a pattern with no
        /// decimal part.
        /// </summary>
        private int lengthDecimal;
        private bool showComma;
        private decimal maxValue;
        private decimal minimumValue;
        /// <summary>
        /// Holds either an empty string or a single character, because the setter blanks anything
        /// longer.
        /// </summary>
        private string currencySymbol;
        private BizNumTextBox.Position currencySymbolPosition;
        private bool enterMove;
        private Color negativeColor;
        private Color focusColor;
        /// <summary>
        /// Backs HighLight, which per its description selects all text when the editing control
        /// gets focus.
        /// </summary>
        private bool booCheckFocus;
        /// <summary>
        /// Backs ColorCheck, which is handed to the editing control along with FocusColor.
        /// </summary>
        private bool booColorChanged;
        /// <summary>
        /// Backs this cell's DirtyCheck, but OnDirtyCheck reads the DirtyCheck of the owning column
        /// instead.
        /// </summary>
        private bool booDirtyCheck;
        private bool allowNullValue;

        /// <summary>
        /// Raw initial text as given to InitValue, kept without the currency symbol or reformatting
        /// that Value may receive.
        /// </summary>
        private string strInitValue = string.Empty;
        /// <summary>
        /// Custom numeric pattern such as "#,##0.00", rebuilt by ChangeFormat and used only when a
        /// currency symbol is added to Value.
        /// </summary>
        private string format = string.Empty;
        #endregion

        #region プロパティ
        [Description("整数部の桁数を取得または設定します。")]
        [DefaultValue(5)]
        [Browsable(true)]
        [Category("GSOLオリジナル")]
        public int LengthInteger
        {
            get
            {
                return this.lengthInteger;
            }
            set
            {
                this.lengthInteger = value;
                // The setter rebuilds the format right away, so the pattern and any symbol-bearing
                // Value stay in step with the digit settings.
                this.ChangeFormat();
            }
        }
        [Description("小数部の桁数を取得または設定します。")]
        [DefaultValue(0)]
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        public int LengthDecimal
        {
            get
            {
                return this.lengthDecimal;
            }
            set
            {
                this.lengthDecimal = value;
                this.ChangeFormat();
            }
        }
        [Description("カンマ区切りを表示するかを取得または設定します。")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("GSOLオリジナル")]
        public bool ShowComma
        {
            get
            {
                return this.showComma;
            }
            set
            {
                this.showComma = value;
                this.ChangeFormat();
            }
        }
        [DefaultValue(99999)]
        [Browsable(true)]
        [Category("GSOLオリジナル")]
        [Description("最大値を取得または設定します。")]
        public decimal MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                // The cell stores the limit but does not check Value against it;
                // InitializeEditingControl hands it to the editing control.
                this.maxValue = value;
            }
        }
        [Category("GSOLオリジナル")]
        [Description("最小値を取得または設定します。")]
        [Browsable(true)]
        [DefaultValue(-99999)]
        public decimal MinimumValue
        {
            get
            {
                return this.minimumValue;
            }
            set
            {
                this.minimumValue = value;
            }
        }
        [Browsable(true)]
        [Description("通貨記号を取得または設定します。")]
        [DefaultValue("")]
        [Category("GSOLオリジナル")]
        public string CurrencySymbol
        {
            get
            {
                return this.currencySymbol;
            }
            set
            {
                // A symbol longer than one character turns the symbol off: "¥" is kept, while
                // "USD" becomes empty.
                if (value.Length > 1)
                {
                    value = String.Empty;
                }

                // The old symbol has to be stripped while CurrencySymbol still holds it, because
                // RemoveCurrencySymbol removes whatever the field currently contains; reversing
                // these steps would leave the old symbol in Value.
                this.RemoveCurrencySymbol();
                this.currencySymbol = value;
                this.AddCurrencySymbol();
            }
        }
        [DefaultValue(BizNumTextBox.Position.Front)]
        [Description("通貨記号の表示位置を取得または設定します。")]
        [Browsable(true)]
        [Category("GSOLオリジナル")]
        public BizNumTextBox.Position CurrencySymbolPosition
        {
            get
            {
                return this.currencySymbolPosition;
            }
            set
            {
                // The same strip-then-reapply order as CurrencySymbol, so a symbol at the front is
                // not left there when the position moves to the back.
                this.RemoveCurrencySymbol();
                this.currencySymbolPosition = value;
                this.AddCurrencySymbol();
            }
        }
        [Category("GSOLオリジナル")]
        [Browsable(false)]
        public decimal CurrentValue
        {
            // Unparseable text, or no Value at all, reads as 0, so 0 and invalid input look the
            // same here.
            get
            {
                decimal value;

                //Return the current value as a decimal if it can be converted, otherwise return 0.
                if (this.ToDecimal(Convert.ToString(this.Value), out value))
                    return value;
                else
                    return 0;
            }
        }
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("GSOLオリジナル")]
        [Description("Enterキーでフォーカス移動するかを取得または設定します。")]
        public bool EnterMove
        {
            get
            {
                return this.enterMove;
            }
            set
            {
                // IsMove reads and writes this same setting for IDataGridViewCellMovable.
                this.enterMove = value;
            }
        }
        [Description("値が負数の時の色を設定します。")]
        [Category("GSOLオリジナル")]
        [Browsable(true)]
        public Color NegativeColor
        {
            get
            {
                return this.negativeColor;
            }
            set
            {
                this.negativeColor = value;
            }
        }
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("GSOLオリジナル")]
        [Description("フォーカスを取得した時全選択するかを取得または設定します。")]
        public bool HighLight
        {
            get
            {
                // HighLight is stored in booCheckFocus; the names differ but it is the same
                // setting.
                return this.booCheckFocus;
            }
            set
            {
                this.booCheckFocus = value;
            }
        }
        [DefaultValue(false)]
        [Description("フォーカス取得時、背景色を黄色く着色するかどうかを取得または設定します。")]
        [Category("GSOLオリジナル")]
        public bool ColorCheck
        {
            get
            {
                return this.booColorChanged;
            }
            set
            {
                this.booColorChanged = value;
            }
        }
        [DefaultValue(typeof(SystemColors), "Window")]
        [Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")]
        [TypeConverter(typeof(ColorConverter))]
        [Category("GSOLオリジナル")]
        public Color FocusColor
        {
            get
            {
                return this.focusColor;
            }
            set
            {
                this.focusColor = value;
            }
        }

        [Category("GSOLオリジナル")]
        [DefaultValue("")]
        [Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
        public string InitValue
        {
            get { return this.strInitValue; }
            set 
            {
                // Value is written before ChangeFormat runs, so Value can end up differing from
                // the stored text: with symbol "¥" at the front and format "#,##0", InitValue
                // "1000" leaves Value "¥1,000" and strInitValue "1000".
                this.Value = value;
                this.strInitValue = value;
                this.ChangeFormat();
            }
        }

        [DefaultValue(false)]
        [Category("GSOLオリジナル")]
        [Description("入力値の変化を検知するかどうかを取得または設定します。")]
        public bool DirtyCheck
        {
            get { return this.booDirtyCheck; }
            set { this.booDirtyCheck = value; }
        }

        [Category("GSOLオリジナル")]
        [DefaultValue(false)]
        [Description("Null値を許可するかどうかを取得または設定します。")]
        public bool AllowNullValue
        {
            get { return this.allowNullValue; }
            set { this.allowNullValue = value; }
        }

        /// <summary>
        /// 内部用フォーマットを取得する
        /// </summary>
        public string Format
        {
            get
            {
                return this.format;
            }
        }
        #endregion

        #region オーバーライドメソッド
        public override Type EditType
        {
            get
            {
                //Return the type of the editing contol that DataGridViewNumTextboxCell uses.
                return typeof(BizDataGridViewNumTextBoxEditingControl);
            }
        }

        public override object Clone()
        {
            //Clone base, and set properties.
            BizDataGridViewNumTextBoxCell cell = (BizDataGridViewNumTextBoxCell)base.Clone();
            // Each setting is assigned through its property, so the copy reruns ChangeFormat and
            // the currency-symbol stripping and re-adding.
            cell.LengthInteger = this.LengthInteger;
            cell.LengthDecimal = this.LengthDecimal;
            cell.ShowComma = this.ShowComma;
            cell.MaxValue = this.MaxValue;
            cell.MinimumValue = this.MinimumValue;
            cell.CurrencySymbol = this.CurrencySymbol;
            cell.CurrencySymbolPosition = this.CurrencySymbolPosition;
            cell.EnterMove = this.EnterMove;
            cell.NegativeColor = this.NegativeColor;
            cell.HighLight = this.HighLight;
            cell.ColorCheck = this.ColorCheck;
            cell.FocusColor = this.FocusColor;
            // Assigning InitValue last also overwrites the clone's Value with the initial value
            // and reformats it.
            cell.InitValue = this.InitValue;
            cell.DirtyCheck = this.DirtyCheck;
            cell.AllowNullValue = this.AllowNullValue;

            return cell;
        }
        #endregion

        #region IDataGridViewCellMovableプロパティ
        public bool IsMove
        {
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


        #region コンストラクタ
        public BizDataGridViewNumTextBoxCell():base()
        {
            // The symbol is empty during construction, so the ChangeFormat calls made by these
            // setters only build the pattern and leave Value alone.
            this.LengthInteger = 5;
            this.LengthDecimal = 0;
            this.ShowComma = true;
            this.MaxValue = 99999;
            this.MinimumValue = -99999;
            this.CurrencySymbol = String.Empty;
            this.CurrencySymbolPosition = BizNumTextBox.Position.Front;
            this.EnterMove = false;
            this.NegativeColor = Color.Red;
            this.HighLight = true;
            this.AllowNullValue = false;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Reads DirtyCheck and InitValue from the owning column, not from this cell, and expects
        /// the column to be a BizDataGridViewNumTextBoxColumn and the grid a BizDataGridView.
        /// </summary>
        private void OnDirtyCheck(object formattedValue)
        {
            // DirtyCheckが可能な仕組みがあるか
            if (((BizDataGridViewNumTextBoxColumn)this.OwningColumn).DirtyCheck)
            {
                IDirtyChecker dirtyChecker = ((BizDataGridView)this.DataGridView).DirtyChecker;
                if (dirtyChecker != null)
                {
                    // The formatted value must be a string or null for this cast; string !=
                    // compares text, so any difference from the column's initial text reports
                    // dirt, on every parse.
                    if ((string)formattedValue != ((BizDataGridViewNumTextBoxColumn)this.OwningColumn).InitValue)
                    {
                        dirtyChecker.OnDetectDirt();
                    }
                }
            }
        }
        
        /// <summary>
        /// コントロールを初期化する際の制御
        /// </summary>
        /// <param name="rowIndex">	セルを含む行のインデックス。</param>
        /// <param name="initialFormattedValue">	セルに表示される値。</param>
        /// <param name="dataGridViewCellStyle">	列挙 cell.Style。ユーザー設定によって列 InheritedStyle、CellStyleChanged イベントが処理を完了した時点での DefaultCellStyle プロパティ設定の値になる。
        /// 注意 : 行数は開発者が指定したセルの行数に関係する。</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Base initialisation runs first, so the settings copied below override whatever it
            // applied to the control.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            BizDataGridViewNumTextBoxColumn styledColumn = (BizDataGridViewNumTextBoxColumn)this.OwningColumn;

            // If the grid's editing control is of another type, the cell returns without copying
            // any settings.
            BizDataGridViewNumTextBoxEditingControl ctl = this.DataGridView.EditingControl as BizDataGridViewNumTextBoxEditingControl;

            // 編集用のテキストボックスに詳細属性を設定
            if (ctl == null)
            {
                return;
            }
            
            BizDataGridViewNumTextBoxColumn cl = this.OwningColumn as BizDataGridViewNumTextBoxColumn;
            if (cl == null)
            {
                return;
            }

            ctl.LengthInteger = this.LengthInteger;
            ctl.LengthDecimal = this.LengthDecimal;
            ctl.ShowComma = this.ShowComma;
            ctl.MaxValue = this.MaxValue;
            ctl.MinimumValue = this.MinimumValue;
            ctl.CurrencySymbol = this.CurrencySymbol;
            ctl.CurrencySymbolPosition = this.CurrencySymbolPosition;
            ctl.NegativeColor = this.NegativeColor;
            ctl.HighLight = this.HighLight;
            ctl.ColorCheck = this.ColorCheck;
            ctl.FocusColor = this.FocusColor;
            // The cell's AllowNullValue maps onto the control's AllowBlankValue.
            ctl.AllowBlankValue = this.AllowNullValue;
            // The cell style's ForeColor is handed over here and written back in
            // DetachEditingControl, so a colour the control sets while editing survives into the
            // cell.
            ctl.ForeColor = this.Style.ForeColor;

            // The control gets the raw Value text, which may already contain commas and the
            // currency symbol.
            if (this.Value != null)
                ctl.Text = this.Value.ToString();
            else
                ctl.Text = String.Empty;
        }

        public override void DetachEditingControl()
        {
            //Store the value of the editing control.
            this.Style.ForeColor = ((BizDataGridViewNumTextBoxEditingControl)this.DataGridView.EditingControl).ForeColor;

            base.DetachEditingControl();
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            // Force the ImeMode to be Disable
            this.DataGridView.ImeMode = ImeMode.Disable;

            base.OnEnter(rowIndex, throughMouseClick);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            // The dirty check runs before parsing, so a difference is reported even if the base
            // parse then fails.
            OnDirtyCheck(formattedValue);
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        private bool ToDecimal(string stringValue, out decimal decimalValue)
        {
            string str = stringValue;

            // The out value is 0 whenever parsing fails.
            decimalValue = 0;

            //If a CurrencySymbol is used, replace it with nothing.
            if (!string.IsNullOrEmpty(this.CurrencySymbol))
            {
                // Every occurrence of the symbol is removed; commas stay and are accepted by
                // decimal.TryParse's default number style, so "¥1,000" parses to 1000.
                str = str.Replace(this.CurrencySymbol, string.Empty);
            }

            return decimal.TryParse(str, out decimalValue);
        }

        internal void ChangeFormat()
        {
            // With ShowComma true and LengthDecimal 2 the result is "#,##0.00", which renders
            // 1234.5 as "1,234.50"; with commas off and no decimals it is "#0".
            if (this.ShowComma)
                this.format = "#,##0";
            else
                this.format = "#0";

            if (this.LengthDecimal > 0)
            {
                format += ".";
                for (int i = 0; i < this.LengthDecimal; i++)
                    format += "0";
            }

            // With an empty symbol this leaves Value unchanged, so the new pattern shows up in
            // Value only when a symbol is set.
            this.AddCurrencySymbol();
        }

        internal void AddCurrencySymbol()
        {
            // Stripping first keeps the symbol from being added twice when this runs again.
            this.RemoveCurrencySymbol();

            if (!string.IsNullOrEmpty(this.CurrencySymbol))
            {
                if (this.Value != null)
                {
                    decimal value = 0;

                    // Text that does not parse keeps its stripped form without a symbol; parsed
                    // text is reformatted, e.g. 12 with pattern "#0.0" and symbol "$" at the back
                    // becomes "12.0$".
                    if (this.ToDecimal(this.Value.ToString(), out value))
                    {
                        if (this.CurrencySymbolPosition == BizNumTextBox.Position.Front)
                            this.Value = string.Format("{0}{1}", this.CurrencySymbol, value.ToString(this.format));
                        else
                            this.Value = string.Format("{0}{1}", value.ToString(this.format), this.CurrencySymbol);
                    }
                }
            }
        }

        internal void RemoveCurrencySymbol()
        {
            if (!string.IsNullOrEmpty(this.CurrencySymbol))
            {
                if (this.Value != null)
                {
                    // Replace removes every occurrence of the symbol from the text, not just the
                    // leading or trailing one.
                    this.Value = this.Value.ToString().Replace(this.CurrencySymbol, "");
                }
            }
        }
        #endregion
    }
}
