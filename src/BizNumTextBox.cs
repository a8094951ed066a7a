/*
 * A WinForms text box that holds one formatted number. It limits integer and decimal digits, keeps
 * the value between MinimumValue and MaxValue, shows optional thousands commas and an optional
 * one-character currency symbol, colours negative values, and can tell an attached checker that
 * the value changed when focus leaves. A keystroke first reaches OnKeyDown, which stores the
 * caret, selection, point position and key in fields. WndProc then sends WM_CHAR to OnChar for
 * validation before the base class inserts the character and raises OnKeyPress, which handles
 * Enter and the sign keys. While it is attached, BizNumTextBox_TextChanged re-parses, floors and
 * reformats each new text and uses the values stored by OnKeyDown to put the caret back. Pastes go
 * through OnPaste, and OnValidated writes back the text saved in OnEnter when the value left on
 * exit is invalid or out of range.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace BizControls
{
    /// <summary>
    /// 数値用テキストボックスクラス
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class BizNumTextBox : System.Windows.Forms.TextBox, IDirtyCheckable
    {
        #region フィールド

        /// <summary>
        /// Integer-digit limit: CheckLength rejects any value that reaches 10 to this power, so 5
        /// allows values up to 99999.
        /// </summary>
        private int lengthInteger;
        /// <summary>
        /// Decimal places; they shape the format string and the floor applied in both CheckLength
        /// and the text-changed handler.
        /// </summary>
        private int lengthDecimal;
        private bool showComma;
        private decimal maxValue;
        private decimal minimumValue;
        private string currencySymbol;
        private Position currencySymbolPosition;
        /// <summary>
        /// Sign flag written by the key and text handlers; the text-changed handler recomputes it
        /// from the text on every run before rebuilding the string.
        /// </summary>
        private bool isPositive;
        private bool enterMove;
        private Color negativeColor;
        private Color defaultForeColor;
        private Color focusColor;
        private Color defaultBackColor;
        /// <summary>
        /// Backing field of HighLight, read in OnEnter and OnMouseDown.
        /// </summary>
        private bool booCheckFocus;
        private bool booColorChanged;
        private string strInitValue;
        private IDirtyChecker theChecker;
        private bool booDirtyCheck;
        /// <summary>
        /// Text captured in OnEnter; OnValidated writes it back when the value left on exit does
        /// not parse or is out of range.
        /// </summary>
        private string originalText;
        /// <summary>
        /// Set by OnMouseEnter while the box is unfocused and cleared by the first mouse press or
        /// by the pointer leaving, so only that first press reselects all text.
        /// </summary>
        private bool firstClick;
        private bool allowNullValue;

        #endregion

        #region デザイナ

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it exists; the base disposal
            // runs in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "NumTextBox";
            this.ResumeLayout(false);
        }

        #endregion

        #region プロパティー

        /// <summary>
        /// 整数部の桁数を取得または設定します。
        /// </summary>
        /// <returns>整数部の桁数</returns>
        [DefaultValue(5)]
        [Category("BizControls")]
        [Description("整数部の桁数を取得または設定します。")]
        [Browsable(true)]
        public int LengthInteger
        {
            get
            {
                return lengthInteger;
            }
            set
            {
                lengthInteger = value;
                // LengthInteger is not part of the format string ChangeFormat builds; only
                // CheckLength reads it. The reformat and re-add still run, and they do no harm
                // because AddCurrencySymbol strips any existing symbol before adding one.
                ChangeFormat();
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// 小数部の桁数を取得または設定します。
        /// </summary>
        /// <returns>小数部の桁数</returns>
        [DefaultValue(0)]
        [Category("BizControls")]
        [Description("小数部の桁数を取得または設定します。")]
        [Browsable(true)]
        public int LengthDecimal
        {
            get
            {
                return lengthDecimal;
            }
            set
            {
                lengthDecimal = value;
                // Rebuilding the format changes a parseable text right away, e.g. "12" becomes
                // "12.00" when this is set to 2 with commas on.
                ChangeFormat();
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// カンマ区切りを表示するかを取得または設定します。
        /// </summary>
        /// <returns>カンマ区切りを表示する場合はtrue、表示しない場合はfalse</returns>
        [DefaultValue(true)]
        [Category("BizControls")]
        [Description("カンマ区切りを表示するかを取得または設定します。")]
        [Browsable(true)]
        public bool ShowComma
        {
            get
            {
                return showComma;
            }
            set
            {
                showComma = value;
                // Switches the integer pattern between "#,##0" and "#0", so 12345 shows as
                // "12,345" or "12345".
                ChangeFormat();
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// 最大値を取得または設定します。
        /// </summary>
        /// <returns>最大値</returns>
        [DefaultValue(99999)]
        [Category("BizControls")]
        [Description("最大値を取得または設定します。")]
        [Browsable(true)]
        public decimal MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                // The current text is not checked here; CheckLength enforces the limit on each
                // keystroke or paste, and OnValidated enforces it on leaving.
                maxValue = value;
            }
        }

        /// <summary>
        /// 最小値を取得または設定します。
        /// </summary>
        /// <returns>最小値</returns>
        [DefaultValue(-99999)]
        [Category("BizControls")]
        [Description("最小値を取得または設定します。")]
        [Browsable(true)]
        public decimal MinimumValue
        {
            get
            {
                return minimumValue;
            }
            set
            {
                minimumValue = value;
            }
        }

        /// <summary>
        /// 通貨記号を取得または設定します。
        /// </summary>
        /// <returns>通貨記号</returns>
        [DefaultValue("")]
        [Category("BizControls")]
        [Description("通貨記号を取得または設定します。")]
        [Browsable(true)]
        public string CurrencySymbol
        {
            get
            {
                return currencySymbol;
            }
            set
            {
                // The symbol holds at most one character; anything longer becomes empty. value
                // must not be null, because its Length is read.
                if (value.Length > 1)
                    value = string.Empty;
                // The old symbol is removed before the field changes, because RemoveCurrencySymbol
                // strips whatever CurrencySymbol returns at that moment; e.g. "$1,000" set to "€"
                // becomes "1,000" and then "€1,000".
                RemoveCurrencySymbol();
                currencySymbol = value;
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// 通貨記号の表示位置を取得または設定します。
        /// </summary>
        /// <returns>通貨記号の表示位置</returns>
        [DefaultValue(Position.Front)]
        [Category("BizControls")]
        [Description("通貨記号の表示位置を取得または設定します。")]
        [Browsable(true)]
        public Position CurrencySymbolPosition
        {
            get
            {
                return this.currencySymbolPosition;
            }
            set
            {
                // Same order as CurrencySymbol: strip the symbol while the old position is
                // current, then add it at the new one, so "$5" becomes "5$" for Back.
                RemoveCurrencySymbol();
                currencySymbolPosition = value;
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// Text値をdeciamlとして返します。
        /// 正しいデータが入っていない場合は0を返します。
        /// </summary>
        [Category("BizControls")]
        [Browsable(false)]
        public decimal CurrentValue
        {
            get
            {
                decimal value;
                // ToDecimal removes the currency symbol and accepts commas and a sign, so
                // "$-1,234.50" reads as -1234.50.
                if (ToDecimal(this.Text, out value))
                {
                    return value;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Enterキーでフォーカス移動するかを取得または設定します。
        /// </summary>
        /// <returns>Enterキー押下でフォーカス移動する場合はTrue</returns>
        [DefaultValue(false)]
        [Category("BizControls")]
        [Description("Enterキーでフォーカス移動するかを取得または設定します。")]
        [Browsable(true)]
        public bool EnterMove
        {
            get
            {
                return enterMove;
            }
            set
            {
                // Read by OnKeyPress, which sends a Tab keystroke on Enter when this is true.
                enterMove = value;
            }
        }

        /// <summary>
        /// 値が負数の時の色を設定します。
        /// </summary>
        [Category("BizControls")]
        [Description("値が負数の時の色を設定します。")]
        [Browsable(true)]
        public Color NegativeColor
        {
            get
            {
                return negativeColor;
            }
            set
            {
                // Takes effect through SetForeColor on the next text change, not when it is set.
                negativeColor = value;
            }
        }

        /// <summary>
        /// フォーカスを取得した時全選択するかを取得または設定します。
        /// </summary>
        /// <returns>フォーカス取得時全選択する場合Trueを返します。</returns>
        [DefaultValue(true)]
        [Category("BizControls")]
        [Description("フォーカスを取得した時全選択するかを取得または設定します。")]
        [Browsable(true)]
        public bool HighLight
        {
            get
            {
                return booCheckFocus;
            }
            set
            {
                booCheckFocus = value;
            }
        }

        /// <summary>
        /// フォーカス取得時、背景色を黄色く着色するかどうかを取得または設定します。
        /// </summary>
        /// <returns>フォーカス取得時色を変更する場合はTrue、それ以外はfalse</returns>
        [DefaultValue(false)]
        [Category("BizControls")]
        [Description("フォーカス取得時、背景色を黄色く着色するかどうかを取得または設定します。")]
        public bool ColorCheck
        {
            get
            {
                return booColorChanged;
            }
            set
            {
                // OnEnter saves the current back colour and paints FocusColor when this is true,
                // and OnLeave restores the saved colour.
                booColorChanged = value;
            }
        }

        /// <summary>
        /// フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。
        /// </summary>
        /// <value>使用する色</value>
        [Category("BizControls")]
        [Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")]
        [DefaultValue(typeof(System.Drawing.SystemColors), "Window")]
        [TypeConverter(typeof(System.Drawing.ColorConverter))]
        public Color FocusColor
        {
            get
            {
                return focusColor;
            }
            set
            {
                focusColor = value;
            }
        }

        /// <summary>
        /// 入力値の変化を検知するために使用する初期値を取得または設定します。
        /// </summary>
        /// <value>初期値</value>
        [Category("BizControls")]
        [Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
        [DefaultValue("")]
        public string InitValue
        {
            get
            {
                return strInitValue;
            }
            set
            {
                // Text is set first so that InitValue holds the raw value passed in. The text is
                // then reformatted, so IsDirty compares the two as numbers.
                this.Text = value;
                strInitValue = value;
                ChangeFormat();
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// 入力値の変化を検知するかどうかを取得または設定します。
        /// </summary>
        /// <value><c>true</c> 入力値の監視をします。 or <c>false</c> 監視しません。</value>
        [Category("BizControls")]
        [Description("入力値の変化を検知するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool DirtyCheck
        {
            get
            {
                return booDirtyCheck;
            }
            set
            {
                // When true, OnLeave calls IsDirty and notifies the attached checker if it returns
                // true.
                booDirtyCheck = value;
            }
        }

        /// <summary>
        /// Null値を許可するかどうかを取得または設定します。
        /// </summary>
        /// <value><c>true</c> Null値を許可する。 or <c>false</c> Null値を許可しない。</value>
        [Category("BizControls")]
        [Description("Null値を許可するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool AllowBlankValue
        {
            get
            {
                return allowNullValue;
            }
            set
            {
                // Only OnValidated reads this; when true, it skips the parse and range checks that
                // would restore originalText.
                allowNullValue = value;
            }
        }

        #endregion

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 変数
        //ライセンス
        private bool isLicensed = false;

        //フォーマット出力用
        private string format = string.Empty;

        //Keyboard入力用
        private Keys keys = Keys.None;

        //旧カーソル位置取得用
        private int cursorPositionFromLeft = 0;
        private int cursorPositionFromRight = 0;

        //小数点の位置
        private int indexOfPoint = -1;

        //テキスト長
        private int thisTextLength = 0;

        //選択数
        private int selectionLength = 0;

        //全選択時の小数の調整ができないため、対策用に使う
        private bool isSelectedAll = false;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 数値用テキストボックスクラス 初期化
        /// </summary>
        public BizNumTextBox()
        {
            //デザイナ関係
            InitializeComponent();

            try
            {
                //ライセンスが正常に受け取れた場合
                isLicensed = true;
            }
            catch
            {
                //ライセンスが正しく受け取れない場合
                isLicensed = false;
            }

            //初期値
            lengthInteger = 5;
            // These defaults equal the DefaultValue attributes on the properties, so the designer
            // leaves them out of generated code while they are unchanged.
            lengthDecimal = 0;//default 0
            showComma = true;
            maxValue = 99999;
            minimumValue = -99999;
            currencySymbol = string.Empty;
            // Goes through the property setter, whose remove and add steps do nothing while the
            // symbol is empty.
            CurrencySymbolPosition = Position.Front;

            isPositive = true;
            enterMove = false;
            negativeColor = System.Drawing.Color.Red;
            // Taken once here; SetForeColor returns to this colour for zero and positive values.
            defaultForeColor = this.ForeColor;
            originalText = string.Empty;

            //フォーカス取得時全選択
            booCheckFocus = true;

            //最初のマウスダウンによる
            //フォーカス取得時の全選択対策用
            firstClick = false;

            //デフォルトはNull値を許可しない
            allowNullValue = false;

            //初期値からフォーマットを作成する(各プロパティの設定時と同様)
            ChangeFormat();

            // Attached last, so from here on every Text change, including those made by the
            // property setters, passes through the reformatting handler.
            this.TextChanged += new EventHandler(BizNumTextBox_TextChanged);
        }
        #endregion

        /// <summary>
        /// wParamとlParamにメッセージの追加情報がある場合はオーバーライドして使用します。(コントロール クラスから継承)
        /// </summary>
        /// <param name="m"></param>
        #region WndProc
        protected override void WndProc(ref Message m)
        {
            // Character and paste messages are intercepted before the base TextBox acts on them;
            // all other messages go straight to the base.
            switch (m.Msg)
            {
                // 処理されたキー押下が発生しました
                case 0x102:  // WM_CHAR
                    // OnChar runs before the base class. If it marks the key handled, the message
                    // is dropped, so no character is inserted and OnKeyPress is not raised.
                    KeyPressEventArgs eKeyPress = new KeyPressEventArgs((char)(int)m.WParam);
                    OnChar(eKeyPress);
                    if (eKeyPress.Handled)
                        return;
                    break;

                case 0x302:// WM_PASTE
                    // A paste is always consumed here; OnPaste inserts the clipboard text itself
                    // or inserts nothing.
                    OnPaste(new EventArgs());
                    return;
            }
            base.WndProc(ref m);
        }
        #endregion

        #region KeyPress(WndProc)

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="eKeyPress">KeyPressの情報を含んだEvent</param>
        private void OnChar(KeyPressEventArgs eKeyPress)
        {
            // Among control characters only Backspace and Ctrl+A (character 1) get special
            // handling; the rest pass on to the base.
            if (char.IsControl(eKeyPress.KeyChar))
            {
                if (eKeyPress.KeyChar == (char)Keys.Back && !ReadOnly)
                {
                    //バックスペースの場合
                    if (this.SelectionLength == 0 && (this.SelectionStart == 0 || (CurrencySymbolPosition == Position.Front && this.SelectionStart - CurrencySymbol.Length == 0)))
                    {
                        // With no selection and the caret at position 0 or just after a front
                        // symbol, there is nothing to delete, so the key is dropped.
                        eKeyPress.Handled = true;
                    }
                    else if (string.IsNullOrEmpty(CurrencySymbol) && this.SelectionStart == 0 && this.SelectionLength == this.TextLength ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Front && this.SelectionStart <= CurrencySymbol.Length && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)) ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Back && this.SelectionStart == 0 && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)))
                    {
                        // The whole number (symbol aside) is selected, so the text is reset to
                        // zero. The text-changed handler formats it (e.g. "$0.00"), and the caret
                        // is then placed before the point, or at the end before a back symbol.
                        this.Text = "0";
                        int pointJustification = this.Text.IndexOf(".");
                        if (pointJustification != -1)
                        {
                            this.SelectionStart = pointJustification;
                        }
                        else
                        {
                            this.SelectionStart = this.TextLength - (CurrencySymbolPosition == Position.Back ? CurrencySymbol.Length : 0);
                        }
                        this.SelectionLength = 0;
                        eKeyPress.Handled = true;
                    }
                    else if (LengthDecimal > 0)
                    {
                        //変更前 0.00 => 変更後 0.0 の場合と
                        //変更前 0.10 => 変更後 0.01 の場合の対策
                        string tempText = this.Text;
                        decimal thisNumber;
                        // With decimal places, Backspace must neither remove the point nor leave a
                        // fraction with no integer digit.
                        if (ToDecimal(tempText, out thisNumber))
                        {
                            // A zero value keeps its text; only the caret moves to the point.
                            if (thisNumber == 0)
                            {
                                this.SelectionStart = this.Text.IndexOf(".");
                                this.SelectionLength = 0;
                                eKeyPress.Handled = true;
                            }
                            else if (this.SelectedText.IndexOf(".") != -1)
                            {
                                // A selection that includes the point would delete it, so the key
                                // is dropped and the selection collapses to the point.
                                this.SelectionStart = this.Text.IndexOf(".");
                                this.SelectionLength = 0;
                                eKeyPress.Handled = true;
                            }
                            else
                            {
                                //反転するとき*********************
                                //小数点まで削除した文字列を作る
                                if (this.SelectionStart == (this.Text.IndexOf(".") + 1))
                                {
                                    // A caret right after the point steps back before it, so this
                                    // Backspace deletes the last integer digit instead of the
                                    // point.
                                    this.SelectionStart -= 1;
                                    this.SelectionLength = 0;
                                }
                                if (this.SelectionStart <= this.Text.IndexOf("."))
                                {
                                    if (!string.IsNullOrEmpty(CurrencySymbol))
                                        tempText = tempText.Replace(CurrencySymbol, string.Empty);

                                    // Integer-part text, e.g. "5" from "5.25"; an empty part, as
                                    // in ".25", counts as "0".
                                    string targetText = tempText.Substring(0, tempText.IndexOf("."));
                                    if (string.IsNullOrEmpty(targetText))
                                        targetText = "0";


                                    //小数部だけの数を作る
                                    decimal targetNumber = thisNumber - Convert.ToDecimal(targetText);

                                    //整数部の数
                                    if ((targetText.Length == 1) || (targetText.Length == (this.SelectionLength - (this.SelectedText.IndexOf(CurrencySymbol) != -1 ? (CurrencySymbolPosition == Position.Front ? CurrencySymbol.Length : 0) : 0))))
                                    {
                                        // When the integer part is one character, or the selection
                                        // covers exactly the integer part (a selected front symbol
                                        // not counted), deleting it would leave ".25". The text
                                        // becomes the fraction alone instead, so "5.25" turns into
                                        // "0.25".
                                        this.Text = targetNumber.ToString(format);
                                        eKeyPress.Handled = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (eKeyPress.KeyChar == 1)
                {
                    //Ctrl+Aイベント
                    if (string.IsNullOrEmpty(CurrencySymbol))
                    {
                        // With no symbol Ctrl+A selects everything; with a symbol only the number
                        // is selected, and the symbol stays outside the selection.
                        this.SelectAll();
                    }
                    else if (!string.IsNullOrEmpty(CurrencySymbol))
                    {
                        if (CurrencySymbolPosition == Position.Front)
                        {
                            this.SelectionStart = CurrencySymbol.Length;
                            this.SelectionLength = this.TextLength - CurrencySymbol.Length;
                        }
                        else
                        {
                            this.SelectionStart = 0;
                            this.SelectionLength = this.TextLength - CurrencySymbol.Length;
                        }
                    }
                    eKeyPress.Handled = true;
                }
            }
            else
            {
                //ピリオドの場合は、次の小数部分にカーソルを持ってゆき
                //押下の無効
                if (LengthDecimal > 0 && eKeyPress.KeyChar.ToString() == ".")
                {
                    // With decimal places a typed point is never inserted; it moves the caret just
                    // after the existing point, e.g. to position 3 in "12.00".
                    this.SelectionStart = this.Text.IndexOf('.') + 1;
                    this.SelectionLength = 0;
                    eKeyPress.Handled = true;
                }

                //数値関連の属性チェック
                if (!CheckAttribute(eKeyPress.KeyChar.ToString(), false))
                {
                    // A single typed character passes CheckAttribute only if it is a digit, '-',
                    // '+' or '.'.
                    eKeyPress.Handled = true;
                }

                //桁数関連のチェック
                if (!CheckLength(eKeyPress.KeyChar.ToString()))
                {
                    // CheckLength applies the character to a copy of the box and rejects it when
                    // the result breaks the digit or range limits. Each check can set Handled, and
                    // any one of them is enough to drop the key.
                    eKeyPress.Handled = true;
                }
            }
        }

        /// <summary>
        /// 貼付のチェック
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnPaste(EventArgs eventArgs)
        {
            // Only the Unicode text format is read; a clipboard without text pastes nothing, and
            // neither does a ReadOnly box.
            if (this.ReadOnly)
                return;
            // Only the Unicode text format is requested from the clipboard data object.
            IDataObject iDataObject = Clipboard.GetDataObject();
            object data = iDataObject.GetData(System.Windows.Forms.DataFormats.UnicodeText);
            if (data == null)
                return;

            //数値関連の属性チェック
            if (!CheckAttribute(data.ToString(), true))
                return;

            //桁数関連のチェック
            if (!CheckLength(data.ToString()))
                return;

            // Replacing the selection raises TextChanged, and the handler reformats the pasted
            // number in place.
            this.SelectedText = data.ToString();
        }

        /// <summary>
        /// 桁数チェック
        /// </summary>
        /// <param name="inputString">入力文字</param>
        /// <returns>入力文字が入ることによる場合、false</returns>
        private bool CheckLength(string inputString)
        {
            decimal value;
            // Tries the edit on a hidden copy of this control with the same lengths, limits, text
            // and selection, so the result can be tested without touching the visible text. It
            // does not copy the currency symbol settings. One control instance is built for each
            // keystroke checked, and disposed once the check is done.
            using (BizNumTextBox tempTextBox = new BizNumTextBox())
            {
                // The copy gets the same digit limits before its Text is set, so its format
                // matches this box's format.
                tempTextBox.LengthDecimal = this.LengthDecimal;
                tempTextBox.LengthInteger = this.LengthInteger;
                tempTextBox.MaxValue = this.MaxValue;
                tempTextBox.MinimumValue = this.MinimumValue;
                tempTextBox.Text = this.Text;
                tempTextBox.SelectionStart = this.SelectionStart;
                tempTextBox.SelectionLength = this.SelectionLength;

                // A sign is not inserted into the copy, so for '-' or '+' the current value is
                // checked unchanged.
                if ((inputString != "-") && (inputString != "+"))
                {
                    tempTextBox.SelectedText = inputString;
                }

                // ToDecimal runs on this control, so this control's currency symbol is removed
                // from the copy's text before parsing.
                if (!ToDecimal(tempTextBox.Text, out value))
                {
                    return false;
                }
                else
                {
                    //フォーマットにより、数値が変化してしまうので
                    //変化するように、素のまま変化させる
                    Int64 roundedValue = Convert.ToInt64(Math.Floor(value * Convert.ToDecimal(Math.Pow(10, lengthDecimal))));
                    // The value is floored to LengthDecimal places before the range tests, the
                    // same way the text-changed handler will show it; with 2 places, 12.345
                    // becomes 1234.5, floors to 1234, and divides back to 12.34.
                    value = (decimal)roundedValue / Convert.ToDecimal(Math.Pow(10, lengthDecimal));

                    if (value > MaxValue)
                    {
                        return false;
                    }

                    if (value < MinimumValue)
                    {
                        return false;
                    }

                    // The integer-digit limit: with LengthInteger 5, any value of 100000 or more
                    // is rejected.
                    if (value >= Convert.ToDecimal(Math.Pow(10, LengthInteger)))
                    {
                        return false;
                    }

                    //小数点以下の桁数も考慮する
                    if (LengthDecimal > 0)
                    {
                        string tempText = tempTextBox.Text;
                        if (!string.IsNullOrEmpty(CurrencySymbol))
                            tempText = tempText.Replace(CurrencySymbol, "");
                        tempText = tempText.Replace(",", "").Trim();
                        if (tempText.IndexOf(".") >= 0)
                        {
                            // Up to LengthDecimal + 1 fraction digits pass, so a digit typed into
                            // a full fraction such as "1.23" (giving "1.523") is allowed. The
                            // text-changed handler then floors it back to two places.
                            if (tempText.Substring(tempText.IndexOf(".") + 1).Length > (LengthDecimal + 1))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Without decimal places, any input that contains a point is refused.
                        if (inputString.IndexOf(".") >= 0)
                            return false;
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// 押下イベント(KeyPress)
        /// </summary>
        /// <param name="e">KeyPressの情報を含んだEvent</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    //EnterKeyによるフォーカス遷移
                    if (enterMove)
                    {
                        // SendWait returns after the Tab keystroke is processed, which moves focus
                        // to the next control; the Enter itself is always swallowed below.
                        SendKeys.SendWait("{TAB}");
                    }
                    e.Handled = true;
                }
                else if (e.KeyChar.ToString() == ".")
                {
                    string targetText = string.Empty;
                    if (this.SelectionLength != 0)
                    {
                        //選択部が整数部の場合はConvertを行うとエラーがおきるため
                        targetText = this.Text.Replace(this.SelectedText, string.Empty);
                    }
                    else
                    {
                        targetText = this.Text;
                    }


                    if (targetText.IndexOf(".") != -1)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar.ToString() == "-" && !ReadOnly)
                {
                    // Minus toggles the sign of the whole value instead of inserting a character,
                    // and only when MinimumValue allows negatives; otherwise it is dropped. A
                    // ReadOnly box leaves its sign as it is.
                    if (MinimumValue < 0)
                    {
                        // A minus already present is removed; otherwise one is put in front. The
                        // handler then places it behind a front symbol, so "$5" becomes "$-5".
                        if (this.Text.IndexOf("-") != -1)
                        {
                            isPositive = true;
                            this.Text = this.Text.Replace("-", string.Empty);
                            e.Handled = true;
                        }
                        else
                        {
                            isPositive = false;
                            this.Text = "-" + this.Text;
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar.ToString() == "+" && !ReadOnly)
                {
                    // Plus only removes a minus; on a positive value it is swallowed and nothing
                    // changes.
                    if (this.Text.IndexOf("-") != -1)
                    {
                        isPositive = true;
                        this.Text = this.Text.Replace("-", string.Empty);
                        e.Handled = true;
                    }
                    else
                    {
                        isPositive = true;
                        e.Handled = true;
                    }
                }
                // Raises KeyPress for outside subscribers, with Handled already set by the
                // branches above.
                base.OnKeyPress(e);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region KeyDown

        /// <summary>
        /// 押下イベント(KeyDown)
        /// </summary>
        /// <param name="e">KeyDownの情報を含んだEvent</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            #region KeyDownイベントの変数取得
            //カーソルが左端からどれくらい飛んだ位置にあるか
            cursorPositionFromLeft = this.SelectionStart;

            //カーソルが右端からどれくらい飛んだ位置にあるか
            cursorPositionFromRight = this.TextLength - this.SelectionStart;

            //元の文字列の長さの保存
            thisTextLength = this.TextLength;

            //選択文字列の長さの取得
            selectionLength = this.SelectionLength;

            //小数点の位置を取得
            indexOfPoint = this.Text.IndexOf(".");

            //キーの押下情報を取得
            keys = e.KeyCode;

            //全選択時の小数の調整
            isSelectedAll = false;
            #endregion

            #region ReadOnly=falseの場合
            // On a ReadOnly box every edit below is skipped, but the values stored above are still
            // taken and used by the text-changed handler.
            if (!ReadOnly)
            {
                //ReadOnlyでない場合
                if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) ||
                    (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                    e.KeyCode == Keys.Decimal)
                {
                    //キー押下.

                    if (string.IsNullOrEmpty(CurrencySymbol) && this.SelectionStart == 0 && this.SelectionLength == this.TextLength ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Front && this.SelectionStart <= CurrencySymbol.Length && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)) ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Back && this.SelectionStart == 0 && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)))
                    {

                        // A digit typed over the whole number first resets it to zero, with the
                        // caret before the point. Handled does not stop the character here, so
                        // WM_CHAR then inserts it at the caret: with all of "1,234.50" selected,
                        // pressing 7 gives "0.00", then "07.00", which the handler formats to
                        // "7.00" with the caret at the point.
                        this.Text = "0";
                        int pointJustification = this.Text.IndexOf(".");
                        //空の文字列から始めた場合も、入力した数字を小数点の位置に合わせる
                        indexOfPoint = pointJustification;
                        if (pointJustification != -1)
                        {
                            this.SelectionStart = pointJustification;
                        }
                        else
                        {
                            this.SelectionStart = this.TextLength - (CurrencySymbolPosition == Position.Back ? CurrencySymbol.Length : 0);
                        }
                        this.SelectionLength = 0;
                        isSelectedAll = true;
                        e.Handled = true;
                        // Returning here skips base.OnKeyDown, so KeyDown subscribers do not see
                        // this key.
                        return;
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    //デリートキーの場合
                    if (string.IsNullOrEmpty(CurrencySymbol) && this.SelectionStart == 0 && this.SelectionLength == this.TextLength ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Front && this.SelectionStart <= CurrencySymbol.Length && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)) ||
                        (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Back && this.SelectionStart == 0 && this.SelectionLength >= (this.TextLength - CurrencySymbol.Length)))
                    {

                        // Delete over the whole number resets it to zero, the same as Backspace
                        // does in OnChar.
                        this.Text = "0";
                        int pointJustification = this.Text.IndexOf(".");
                        if (pointJustification != -1)
                        {
                            this.SelectionStart = pointJustification;
                        }
                        else
                        {
                            this.SelectionStart = this.TextLength - (CurrencySymbolPosition == Position.Back ? CurrencySymbol.Length : 0);
                        }
                        this.SelectionLength = 0;
                        isSelectedAll = true;
                        e.Handled = true;
                    }
                    else if (this.SelectionStart == this.Text.IndexOf("."))
                    {
                        // Delete with the caret just before the point would remove the point, so
                        // the key is swallowed.
                        this.SelectionStart = this.Text.IndexOf(".");
                        this.SelectionLength = 0;
                        e.Handled = true;
                    }
                    else if (this.SelectedText.IndexOf(".") != -1)
                    {
                        // A selection that contains the point collapses to the point, and Delete
                        // is swallowed.
                        this.SelectionStart = this.Text.IndexOf(".");
                        this.SelectionLength = 0;
                        e.Handled = true;
                    }
                    else if (LengthDecimal > 0)
                    {
                        //小数部がある時
                        string tempText = this.Text;
                        // The symbol is removed before the text is parsed and the integer part is
                        // cut out.
                        if (!string.IsNullOrEmpty(CurrencySymbol))
                            tempText = tempText.Replace(CurrencySymbol, string.Empty);

                        //数値
                        decimal thisNumber = Convert.ToDecimal(tempText);

                        //整数部だけの文字列
                        string targetText = tempText.Substring(0, tempText.IndexOf("."));
                        if (string.IsNullOrEmpty(targetText))
                            targetText = "0";

                        //小数部だけの数
                        decimal targetNumber = thisNumber - Convert.ToDecimal(targetText);

                        //整数部の数
                        if ((targetText.Length == 1) || (targetText.Length == (this.SelectionLength - (this.SelectedText.IndexOf(CurrencySymbol) != -1 ? (CurrencySymbolPosition == Position.Front ? CurrencySymbol.Length : 0) : 0))))
                        {
                            // Same rule as Backspace in OnChar: a one-character integer part, or a
                            // selection covering exactly the integer part, leaves the fraction
                            // alone, so "5.25" becomes "0.25".
                            this.Text = targetNumber.ToString(format);
                            e.Handled = true;
                        }
                    }

                }

                // A digit key whose selection holds "." but is not the whole text: the whole
                // selection was handled and returned above, so this runs after that chain.
                if (
                ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) ||
                (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
                && this.SelectedText.IndexOf(".") != -1)
                {
                    // lengthDecimal>0などで、矢印キーで"."や桁の位置を飛ばさないようにするための対策コード。
                    //全選択で、整数の長さのままでは整数部に文字列を入れられない問題を解消するために使用。
                    this.SelectionLength = this.Text.IndexOf(".") - this.SelectionStart;
                    // The stored selection length is updated so the handler's caret repair uses
                    // the trimmed length; e.g. in "12.34" with "2.3" selected, only "2" stays
                    // selected, so typing 9 gives "19.34".
                    selectionLength = this.SelectionLength;
                }
            }
            #endregion

            base.OnKeyDown(e);
        }
        #endregion

        #region GotFocus

        /// <summary>
        /// GotFocusイベント発生時に実行する手続きをオーバーライドします。(ContainerControlから継承)
        /// </summary>
        /// <param name="e">EventArgsを含んだEvent</param>
        protected override void OnEnter(EventArgs e)
        {
            if (!isLicensed)
            {
                this.BackColor = System.Drawing.Color.Pink;
                this.ForeColor = System.Drawing.Color.Blue;
            }

            // Saved on every entry, so OnValidated reverts to the value the box held when focus
            // arrived.
            originalText = this.Text;

            if (booColorChanged)
            {
                //背景色を変える場合は、
                //今の色を保存しておく
                defaultBackColor = this.BackColor;
                // The current back colour is saved on each entry so OnLeave can put it back.
                this.BackColor = focusColor;
            }

            if (this.HighLight)
            {
                // Select-all on entry; OnMouseDown selects all again for the first click after the
                // pointer enters while the box is unfocused.
                this.SelectAll();
            }

            base.OnEnter(e);
        }
        #endregion

        #region LostFocus
        /// <summary>
        /// LostFocusイベント発生時に実行する手続きをオーバーライドします。(ContainerControlから継承)
        /// </summary>
        /// <param name="e">EventArgsを含んだEvent</param>
        protected override void OnLeave(EventArgs e)
        {
            // Runs only with DirtyCheck on; without an attached checker, nothing is reported.
            if (booDirtyCheck && IsDirty())
            {
                if (theChecker != null)
                    theChecker.OnDetectDirt();
            }

            // 背景色を戻す
            if (booColorChanged)
            {
                this.BackColor = defaultBackColor;
            }

            base.OnLeave(e);
        }
        #endregion

        #region MouseClick関連
        /// <summary>
        /// MouseDownイベント発生時に実行する手続きをオーバーライドします (Controlから継承)
        /// </summary>
        /// <param name="e">MouseEventArgsを含んだEvent</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //マウスでクリックした時、全選択を行う場合の処理。
            //最初のクリックのみにするために、firstClickを使用。
            if (this.HighLight && firstClick)
            {
                // Only the first press after the pointer enters an unfocused box selects all;
                // firstClick is then cleared, so later presses place the caret as usual.
                this.SelectAll();
                firstClick = false;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// MouseEnterイベント発生時に実行する手続きをオーバーライドします (Controlから継承)
        /// </summary>
        /// <param name="e">EventArgsを含んだEvent</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (!this.Focused)
            {
                firstClick = true;
            }
            else
            {
                firstClick = false;
            }
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// MouseLeaveイベント発生時に実行する手続きをオーバーライドします (Controlから継承)
        /// </summary>
        /// <param name="e">EventArgsを含んだEvent</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            firstClick = false;
            base.OnMouseLeave(e);
        }
        #endregion

        #region Validated

        /// <summary>
        /// Validatedイベントをオーバーロードします
        /// 入力値の数値判定および
        /// MaxValueとMinimumValueの範囲チェックを行います。
        ///
        /// 入力値チェックが行われた後に実行されます
        /// 入力値が適していない場合は元の値に戻します。
        /// </summary>
        /// <param name="e">EventArgs E</param>
        protected override void OnValidated(EventArgs e)
        {
            //空データを認める場合はチェックしない
            if (!this.AllowBlankValue)
            {
                decimal value;

                //数値に変換できたかをチェック
                if (!ToDecimal(this.Text, out value))
                {
                    // When parsing fails, ToDecimal leaves value at 0, so the range checks below
                    // still compare 0. With MinimumValue above 0 the text is restored again, to
                    // the same originalText.
                    this.Text = originalText;
                }

                //最大値を超過していないか
                if (value > MaxValue)
                {
                    this.Text = originalText;
                }

                //最小値を下回っていないか
                if (value < MinimumValue)
                {
                    this.Text = originalText;
                }
            }

            base.OnValidated(e);
        }

        #endregion

        /// <summary>
        /// 入力値により、文字色を変更します。
        /// マイナスの時は文字色を赤にします。
        /// </summary>
        private void SetForeColor()
        {
            //値が負数の時は色を変える
            if (this.CurrentValue < 0)
            {
                // base.ForeColor is written directly, leaving defaultForeColor, taken at
                // construction, as the colour for zero and positive values.
                base.ForeColor = NegativeColor;
            }
            else
            {
                base.ForeColor = defaultForeColor;
            }
        }

        #region TextChanged

        /// <summary>
        /// 文字列変更イベントのハンドラー
        /// </summary>
        /// <param name="sender">ハンドラー</param>
        /// <param name="e">イベント情報を含んだEventArgs</param>
        private void BizNumTextBox_TextChanged(object sender, EventArgs e)
        {
            //エラー時に元の文字列に遡るようのデータを作成しておく。

            string tempText = this.Text;
            try
            {
                // The handler detaches itself so its own Text assignments do not re-enter it; the
                // finally block attaches it again after a return or an exception.
                this.TextChanged -= new System.EventHandler(BizNumTextBox_TextChanged);

                string physicalText = "";
                // Commas, the symbol and the minus are removed to leave a bare number; the sign is
                // kept in isPositive.
                if (!string.IsNullOrEmpty(this.Text))
                    physicalText = this.Text.Replace(",", string.Empty);

                if (!string.IsNullOrEmpty(CurrencySymbol))
                    physicalText = physicalText.Replace(CurrencySymbol, string.Empty);

                if (physicalText.IndexOf("-") != -1)
                {
                    isPositive = false;
                    physicalText = physicalText.Replace("-", string.Empty);
                }
                else
                    isPositive = true;

                //空データの場合0にする
                if (physicalText == string.Empty)
                    physicalText = "0";

                long integerPart = 0;

                // The dot is looked up in Text but the substring is cut from physicalText. That
                // works because removing commas, the symbol and the minus keeps the dot present in
                // both.
                if (this.Text.IndexOf(".") != -1)
                {
                    // The integer part must parse as a long; otherwise the text is set to
                    // tempText, the text as it was when the event fired, and nothing is
                    // reformatted.
                    if (!long.TryParse(physicalText.Substring(0, physicalText.IndexOf(".")), out integerPart))
                    {
                        this.Text = tempText;
                        return;
                    }
                }
                else
                {
                    if (!long.TryParse(physicalText, out integerPart))
                    {
                        this.Text = tempText;
                        return;
                    }
                }

                //フォーマットにより、数値が変化してしまうので
                //変化するように、素のまま変化させる
                Int64 roundedValue = Convert.ToInt64(Math.Floor(Convert.ToDecimal(physicalText) * Convert.ToDecimal(Math.Pow(10, lengthDecimal))));
                // Flooring works on the unsigned magnitude because the minus was removed, so
                // values are cut toward zero: with 2 places, 1234.567 becomes 1234.56 and -1.239
                // ends as -1.23.
                decimal value = (decimal)roundedValue / Convert.ToDecimal(Math.Pow(10, lengthDecimal));

                // With commas on and 2 places, 1234.56 becomes "1,234.56".
                string returnValue=value.ToString(format);

                physicalText = returnValue;

                if (isPositive == false)
                {
                    // The minus goes in front of the number but inside any front symbol, giving
                    // "$-1,234.56".
                    physicalText = "-" + physicalText;
                }

                if (!string.IsNullOrEmpty(CurrencySymbol))
                {
                    if (CurrencySymbolPosition == Position.Front)
                    {
                        physicalText = CurrencySymbol + physicalText;
                    }
                    else if (CurrencySymbolPosition == Position.Back)
                    {
                        physicalText += CurrencySymbol;
                    }
                }
                this.Text = physicalText;

                SetForeColor();

                #region KeyDownで取得したKeysのカーソル位置の調整
                if (keys == Keys.Delete)
                {
                    // The cursor is rebuilt from its distance to the right end, because formatting
                    // adds or removes commas to the left. The deleted characters, the selection or
                    // else the one character right of the cursor, come off that distance. Example:
                    // "12,345" with the cursor after "1" (right distance 5) becomes "1,345" after
                    // deleting "2", and 5 - 5 + 1 = 1 keeps the cursor after "1".
                    int textCursorPosition = this.TextLength - cursorPositionFromRight + (selectionLength == 0 ? 1 : selectionLength);

                    //フォーマットによって、フォーカス文字列が削除されている場合は対策。
                    if (textCursorPosition >= 0)
                    {
                        this.SelectionStart = textCursorPosition;
                        // A caret that lands at 0 with a front symbol is moved past the symbol.
                        if (textCursorPosition == 0 && CurrencySymbolPosition == Position.Front && !string.IsNullOrEmpty(CurrencySymbol))
                        {
                            this.SelectionStart += CurrencySymbol.Length;
                        }
                        this.SelectionLength = 0;
                    }
                }
                else
                {
                    if (indexOfPoint != -1)
                    {
                        //小数の場合で、変更前カーソルが小数部分の場合 
                        if (cursorPositionFromLeft > indexOfPoint)
                        {
                            // The caret was in the fraction. Formatting leaves its distance to the
                            // right end unchanged, except that a typed digit makes the fraction
                            // one digit longer before the floor cuts it back, hence the +1. In
                            // "1.23" with the caret after the point (right distance 2), typing 5
                            // gives "1.523", then "1.52", and 4 - 2 + 1 = 3 puts the caret after
                            // the 5.
                            this.SelectionStart = this.TextLength - cursorPositionFromRight + 1;

                            //バックスペースを押して、カンマを
                            //通り過ぎてしまっているときの処理。
                            if (keys == Keys.Back)
                            {
                                //バックスペースで削除するとき、
                                this.SelectionStart -= 1;
                                // Backspace removes one character and the format pads a zero back,
                                // so the caret steps back once more unless it was at the very end.
                                // In "1.23" with the caret after "2" (right 1), the result is
                                // "1.3", then "1.30", and 4 - 1 + 1 - 1 - 1 = 2 lands before "3".
                                if (cursorPositionFromRight > 0)
                                {
                                    this.SelectionStart -= 1;
                                }
                            }
                            else if (keys == Keys.Oemplus || keys == Keys.OemMinus || keys == Keys.Add || keys == Keys.Subtract)
                            {
                                // Sign keys add nothing to the fraction, so the +1 is taken back.
                                this.SelectionStart -= 1;
                            }

                            this.SelectionLength = 0;
                        }
                        else
                        {
                            // After a whole-selection reset in OnKeyDown, the caret goes to the
                            // point, just after the typed integer digit.
                            if (isSelectedAll)
                            {
                                //全選択からの入力の場合は小数点の位置に合わせる
                                this.SelectionStart = this.Text.IndexOf(".");
                            }
                            else
                            {
                                // The right distance was measured from the selection start, so it
                                // includes the replaced characters; adding their count gives the
                                // distance from the selection end. In "12345" with "34" selected
                                // (start 2, right 3), typing 9 gives "1,295", and 5 - 3 + 2 = 4
                                // puts the caret after the 9.
                                int textCursorPosition = this.TextLength - cursorPositionFromRight + selectionLength;

                                //フォーマットによって、フォーカス文字列が削除されている場合は対策。
                                if (textCursorPosition >= 0)
                                {
                                    // A position inside a front symbol is moved past the symbol.
                                    if (CurrencySymbolPosition == Position.Front && textCursorPosition < CurrencySymbol.Length)
                                    {
                                        this.SelectionStart = CurrencySymbol.Length;
                                    }
                                    else
                                    {
                                        this.SelectionStart = textCursorPosition;
                                    }
                                }
                                else
                                {
                                    // A negative result falls back to the start of the text.
                                    this.SelectionStart = 0;

                                }
                            }
                            this.SelectionLength = 0;
                        }
                    }
                    else
                    {
                        // No point before the edit, so the same right-distance rule applies: in
                        // "999" with the caret after the first 9 (right 2), typing 1 gives
                        // "9,199", and 5 - 2 + 0 = 3 puts the caret after the 1.
                        int textCursorPosition = this.TextLength - cursorPositionFromRight + selectionLength;

                        //フォーマットによって、フォーカス文字列が削除されている場合は対策。
                        if (textCursorPosition >= 0)
                        {
                            if (CurrencySymbolPosition == Position.Front && textCursorPosition < CurrencySymbol.Length)
                            {
                                this.SelectionStart = CurrencySymbol.Length;
                            }
                            else
                            {
                                this.SelectionStart = textCursorPosition;
                            }
                        }
                        else
                        {
                            // In this branch a negative result puts the caret at the end.
                            this.SelectionStart = this.TextLength;

                        }
                        this.SelectionLength = 0;
                    }

                    //Position.Backにおいて、選択位置を直す
                    if (!string.IsNullOrEmpty(CurrencySymbol) && CurrencySymbolPosition == Position.Back)
                    {
                        int tempValue = this.TextLength - CurrencySymbol.Length;

                        if (this.SelectionStart > tempValue)
                        {
                            // The caret is kept in front of a trailing symbol.
                            this.SelectionStart = tempValue;
                            this.SelectionLength = 0;
                        }
                    }
                }

                // Cleared so the next change is treated as a Delete or a Backspace only if
                // OnKeyDown records one again.
                keys = Keys.None;
                #endregion

                //Default
                base.OnTextChanged(e);
            }
            catch
            {
                // Any exception while reformatting restores the text as it was when the event
                // fired.
                this.Text = tempText;
            }
            finally
            {
                this.TextChanged += new System.EventHandler(BizNumTextBox_TextChanged);
            }
        }
        #endregion

        #region その他

        /// <summary>
        /// 入力文字や、コピーなどに関わる処理を行う場合の入力文字列を
        /// 数値的な情報（数値部+記号）に適しているかをチェック
        /// </summary>
        /// <param name="inputString">入力文字列</param>
        /// <param name="isPaste">貼り付けかどうか</param>
        /// <returns>使用条件に適している場合 true</returns>
        private bool CheckAttribute(string inputString, bool isPaste)
        {
            //貼付の場合
            if (isPaste)
            {
                decimal value;
                // A pasted string must parse as a whole number once the symbol is removed, so
                // "1,234.5" passes and "12a" fails.
                return ToDecimal(inputString, out value);
            }

            //そうでない場合
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("^.*[0-9-+.]+.*$");

            //Match成功
            if (!re.IsMatch(inputString))
            {
                // A single typed character must itself match the class, so only a digit, '-', '+'
                // or '.' passes.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 通貨記号を取り除いた文字列をdecimalに変換します。
        /// 変換に失敗した場合は0を返します。
        /// </summary>
        /// <param name="stringValue">変換対象文字列</param>
        /// <param name="decimalValue">変換成功時の値</param>
        /// <returns>true:変換成功, false:変換失敗</returns>
        private bool ToDecimal(string stringValue, out decimal decimalValue)
        {

            string numberText = stringValue;
            decimalValue = 0;

            if (!string.IsNullOrEmpty(CurrencySymbol))
                numberText = numberText.Replace(this.CurrencySymbol, string.Empty);

            // decimal.TryParse uses the current culture with number style, which accepts thousands
            // separators, a sign and surrounding spaces; on failure decimalValue stays 0.
            return decimal.TryParse(numberText, out decimalValue);
        }

        /// <summary>
        /// 表示の時のformatを置き換え
        /// </summary>
        private void ChangeFormat()
        {
            if (this.ShowComma)
            {
                // The "0" keeps at least one integer digit, so 0.5 shows as "0.5" rather than
                // ".5".
                format = "#,##0";
            }
            else
            {
                format = "#0";
            }

            if (LengthDecimal > 0)
            {
                format += ".";
                for (int i = 0; i < LengthDecimal; i++)
                {
                    // One '0' per decimal place, so LengthDecimal 3 gives "#,##0.000", and 1.5
                    // shows as "1.500".
                    format += "0";
                }
            }

            decimal value = 0;
            if (ToDecimal(this.Text, out value))
            {
                // Only a parseable text is reformatted, and an empty text is left alone; when the
                // handler is attached, this assignment also runs it.
                this.Text = value.ToString(format);
                AddCurrencySymbol();
            }
        }

        /// <summary>
        /// 通貨記号を付け足す
        /// </summary>
        private void AddCurrencySymbol()
        {
            if (!string.IsNullOrEmpty(CurrencySymbol))
            {
                this.TextChanged -= new System.EventHandler(BizNumTextBox_TextChanged);

                if (CurrencySymbolPosition == Position.Front)
                {
                    // Existing copies of the symbol are removed first, so a second call does not
                    // add it twice. The handler is detached so the symbol is not parsed away
                    // straight after it is added.
                    this.Text = CurrencySymbol + this.Text.Replace(CurrencySymbol, "");
                }
                else if (CurrencySymbolPosition == Position.Back)
                {
                    this.Text = this.Text.Replace(CurrencySymbol, "") + CurrencySymbol;
                }

                this.TextChanged += new System.EventHandler(BizNumTextBox_TextChanged);
            }
        }

        /// <summary>
        /// 通貨記号を取り除く
        /// </summary>
        private void RemoveCurrencySymbol()
        {
            if (!string.IsNullOrEmpty(CurrencySymbol))
            {
                this.TextChanged -= new System.EventHandler(BizNumTextBox_TextChanged);

                // The handler is detached here too, so the bare number is not reformatted before
                // the caller adds the new symbol.
                this.Text = this.Text.Replace(CurrencySymbol, "");

                this.TextChanged += new System.EventHandler(BizNumTextBox_TextChanged);
            }
        }

        /// <summary>
        /// 通貨記号の位置を指示するEnum
        /// </summary>
        public enum Position
        {
            /// <summary>
            /// Front puts the symbol before the minus sign, as in "$-5"; Back puts it after the
            /// number, as in "-5$".
            /// </summary>
            Front,
            Back
        }
        #endregion

        #region IDirtyCheckable メンバ

        /// <summary>
        /// フォーカスを失った際の値が異なるかどうかをチェックして
        /// 異なる場合はリクエストを作成します。
        /// </summary>
        /// <returns>値が異なる場合true</returns>
        public bool IsDirty()
        {
            // Where both parse as numbers they are compared as numbers, so an InitValue of "10"
            // matches "10.00" or "$10"; otherwise the strings are compared, a never-set InitValue
            // as "".
            string initText = strInitValue ?? string.Empty;
            decimal initNumber;
            decimal textNumber;
            if (ToDecimal(initText, out initNumber) && ToDecimal(this.Text, out textNumber))
            {
                return initNumber != textNumber;
            }
            return initText != this.Text;
        }

        /// <summary>
        /// 値が異なる場合に作成されるリクエストハンドラを指定します。
        /// </summary>
        /// <param name="aChecker">リクエストハンドラ</param>
        public void Attach(IDirtyChecker aChecker)
        {
            // A later call replaces the checker; only the most recent one is notified by OnLeave.
            theChecker = aChecker;
        }

        #endregion
    }
}
