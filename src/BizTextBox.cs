/*
 * A text box that filters typed and pasted input by character class and by a byte budget counted
 * in Shift_JIS, and adds focus behaviour: select-all, focus colouring, a fixed IME mode and
 * Enter-to-next-control. Typed characters reach OnChar through the WM_CHAR case in WndProc, and
 * pastes reach OnPaste or the base paste through WM_PASTE. Both paths call CheckAttribute, which
 * reads the Input* flags. Enter, MouseDown and Validated share _PreFocusName to decide when to
 * select all, and Enter captures the default IME mode and back colour once so they can be restored
 * later. When Validated finds that Text differs from InitValue, it reports the change to an
 * attached IDirtyChecker.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using SysTools;

namespace BizControls
{
    [DefaultProperty("Text")]
    [DefaultEvent("TextChanged")]
    [ToolboxBitmap(typeof(TextBox))]
    public class BizTextBox : System.Windows.Forms.TextBox, IDirtyCheckable
    {
        /// <summary>
        /// The byte budget that OnChar and OnPaste enforce, counted in Shift_JIS, where ASCII and
        /// half-width kana take 1 byte and full-width characters take 2. It is separate from the
        /// base MaxLength character limit.
        /// </summary>
        private int _MaxByteLength; //入力可能文字サイズ
        private bool _InputAlphaUpper; //英大文字入力の可否
        private bool _InputAlphaLower; //英小文字入力の可否
        private bool _InputNumeric; //数字入力の可否
        private bool _InputKanaHalf; //半角ｶﾅ入力の可否
        private bool _Input2Byte; //全角文字入力の可否
        private bool _InputSymbol; //記号入力の可否
        private bool _InputSpace; //空白入力の可否
        /// <summary>
        /// The baseline that IsDirty compares with Text. After construction, only the InitValue
        /// setter changes it.
        /// </summary>
        private string _InitValue; //初期値

        /// <summary>
        /// Stays null until Attach is called, and Validated skips notification while it is null.
        /// </summary>
        private IDirtyChecker _Checker; //IDirtyCheckableインターフェース
        private bool _IsDirtyCheck; //入力値変化検知の可否
        private bool _IsHighLight; //フォーカス取得時、文字列を全選択状態にするかどうか
        private bool _IsColorCheck; //フォーカス取得時、背景色を指定色に着色するかどうか
        private bool _IsEnterMove; //Enterキー押下時、フォーカス移動するかどうか
        private bool _IsImeControl; //ImeModeプロパティで設定した値を維持するかどうか
        private ImeMode _DefaultIme; //デフォルトのImeMode
        /// <summary>
        /// Once the first editable Enter sets this, _DefaultIme is never captured again, so later
        /// ImeMode changes do not become the default.
        /// </summary>
        private bool _IsGetDefaultIME; //DefaultImeを取得したかどうか
        /// <summary>
        /// Set on the first Enter, so _DefaultBackColor keeps the colour from before any focus
        /// colouring.
        /// </summary>
        private bool _IsGetDefaultBackColor; //デフォルトのBackColorを保持したかどうか
        public Color _DefaultBackColor; //デフォルトのBackColor

        /// <summary>
        /// The Name recorded once select-all has been done for the current focus. Validated clears
        /// it, so the first mouse click after refocusing selects all again.
        /// </summary>
        private string _PreFocusName;
        private Color _FocusColor; // フォーカス取得時の背景色

        private TextBox textBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BizTextBox()
        {
            //初期化メソッドを呼ぶ
            InitializeVariable();
            InitializeComponent();
            // Handlers are hooked last, after InitializeVariable has set every field they read.
            EnableEvent();
        }

        /// <summary>
        /// 入力可能な最大の文字長を取得または設定します。
        /// </summary>
        [Category("BizControls")]
        [Description("入力可能な最大の文字長をバイト数単位で取得または設定します。")]
        [DefaultValue(65535)]
        public int MaxByteLength
        {
            get
            {
                return this._MaxByteLength;
            }
            set
            {
                // Zero is accepted. With 0, OnChar rejects every printable keystroke, because any
                // character counts at least 1 byte.
                if (0 <= value)
                {
                    if (this._MaxByteLength != value)
                    {
                        this._MaxByteLength = value;
                    }
                }
                else
                {
                    // A negative value throws and leaves the previous budget in place.
                    throw new ArgumentOutOfRangeException("'" + value.ToString() + "' の値は " + "'MaxByteLength' に対して有効ではありません。" + "'MaxByteLength' は 0 以上でなければなりません。" + "パラメータ名: MaxByteLength");
                }
            }
        }

        /// <summary>
        /// 英大文字入力の可否を設定／設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("英大文字入力の可否を取得または設定します。")]
        [DefaultValue(true)]
        public bool InputAlphaUpper
        {
            get
            {
                return this._InputAlphaUpper;
            }
            set
            {
                // CheckAttribute reads this on every keystroke and paste, so a change applies to
                // the next input without touching the existing Text.
                if (this._InputAlphaUpper != value)
                {
                    this._InputAlphaUpper = value;
                }
            }
        }

        /// <summary>
        /// 英小文字入力の可否を設定／設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("英小文字入力の可否を取得または設定します。")]
        [DefaultValue(true)]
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
        /// 数字入力の可否を取得または設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("数字入力の可否を取得または設定します。")]
        [DefaultValue(true)]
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
        /// 半角ｶﾅ文字入力の可否を取得または設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("半角ｶﾅ入力の可否を取得または設定します。")]
        [DefaultValue(true)]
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
        /// 全角文字入力の可否を取得または設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("全角文字入力の可否を取得または設定します。")]
        [DefaultValue(true)]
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
        /// 記号入力の可否を取得または設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("記号入力の可否を取得または設定します。")]
        [DefaultValue(true)]
        public bool InputSymbol
        {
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
        /// 空白入力の可否を取得または設定します。(初期値：True)
        /// </summary>
        [Category("BizControls")]
        [Description("空白入力の可否を取得または設定します。")]
        [DefaultValue(true)]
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
        /// 初期値を取得または設定する
        /// </summary>
        [Category("BizControls")]
        [Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
        [DefaultValue("")]
        public string InitValue
        {
            get
            {
                return this._InitValue;
            }
            set
            {
                // Text and the baseline get the same value, so IsDirty returns false right after
                // this setter until the user edits.
                this.Text = value;
                this._InitValue = value;
            }
        }

        /// <summary>
        /// 入力値の変化を検知するかどうかを取得または設定する
        /// </summary>
        [Category("BizControls")]
        [Description("入力値の変化を検知するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool DirtyCheck
        {
            get
            {
                return this._IsDirtyCheck;
            }
            set
            {
                // Only Validated reads this. IsDirty works whatever this flag is.
                this._IsDirtyCheck = value;
            }
        }

        /// <summary>
        /// フォーカス取得時の文字列全選択の可否を設定／取得する
        /// </summary>
        [Category("BizControls")]
        [Description("フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool HighLight
        {
            get
            {
                return this._IsHighLight;
            }
            set
            {
                // Read by both the Enter and the MouseDown handlers, which do the select-all for
                // keyboard focus and for mouse focus respectively.
                this._IsHighLight = value;
            }
        }

        /// <summary>
        /// フォーカス取得時の背景色変更の可否を設定／取得する
        /// </summary>
        [Category("BizControls")]
        [Description("フォーカス取得時、背景色を指定色に着色するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool ColorCheck
        {
            get
            {
                return this._IsColorCheck;
            }
            set
            {
                // Checked on Enter to apply FocusColor and on Validated to restore the captured
                // default colour.
                this._IsColorCheck = value;
            }
        }

        /// <summary>
        /// Enterキーの押下による次のコントロールへのフォーカス移動の可否を設定／取得する
        /// </summary>
        [Category("BizControls")]
        [Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool EnterMove
        {
            get
            {
                return this._IsEnterMove;
            }
            set
            {
                // Read by BizTextBox_KeyPress when a carriage return arrives.
                this._IsEnterMove = value;
            }
        }

        /// <summary>
        /// ImeModeを固定するかどうかを取得または設定する
        /// </summary>
        [Category("BizControls")]
        [Description("ImeModeプロパティで設定した値を維持するかどうか取得または設定します。")]
        [DefaultValue(false)]
        public bool IMEControl
        {
            get
            {
                return this._IsImeControl;
            }
            set
            {
                // When true, every Enter into an editable box resets ImeMode to the mode captured
                // on the first editable Enter.
                this._IsImeControl = value;
            }
        }

        /// <summary>
        /// フォーカス取得時の背景色を取得または設定
        /// </summary>
        [Category("BizControls")]
        [Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")]
        [TypeConverter(typeof(System.Drawing.ColorConverter))]
        [DefaultValue(typeof(Color), "Window")]
        public Color FocusColor
        {
            get
            {
                return this._FocusColor;
            }
            set
            {
                // Applied only while ColorCheck is true.
                this._FocusColor = value;
            }
        }

        #region 初期化処理

        /// <summary>
        /// フィールド等の初期化を行う
        /// </summary>
        private void InitializeVariable()
        {
            // These values match the DefaultValue attributes on the corresponding properties, so
            // the designer serializes a property only when it differs from them.
            this._MaxByteLength = 65535;
            this._InputAlphaUpper = true;
            this._InputAlphaLower = true;
            this._InputNumeric = true;
            this._InputKanaHalf = true;
            this._Input2Byte = true;
            this._InputSymbol = true;
            this._InputSpace = true;
            this._InitValue = "";
            this._IsHighLight = false;
            this._IsColorCheck = false;
            this._IsEnterMove = false;
            this._IsDirtyCheck = false;
            this._IsImeControl = false;
            this._PreFocusName = "";
            this._FocusColor = SystemColors.Window;
        }

        /// <summary>
        /// イベントを設定する
        /// </summary>
        private void EnableEvent()
        {
            // BizTextBox.EnterイベントでTextBox.Enterイベントを継承しているため、明記する必要はないのだが
            // フォーカス取得時、全選択を行っている為に必要なイベントとして認識させておく
            this.Enter += new EventHandler(this.BizTextBox_Enter);
            //キー入力のイベント
            this.KeyPress += new KeyPressEventHandler(this.BizTextBox_KeyPress);
            //フォーカス離脱のイベント
            this.Validated += new EventHandler(this.BizTextBox_Validated);
            //マウスのボタン押下のイベント
            this.MouseDown += new MouseEventHandler(this.BizTextBox_MouseDown);
        }

        #endregion

        #region IDirtyCheckable メンバ

        /// <summary>
        /// Textの値が_InitValueの文字列と異なるかどうか判定する。
        /// </summary>
        public bool IsDirty()
        {
            // Uses plain string inequality, so any difference, including case or whitespace,
            // counts as a change.
            return this._InitValue != this.Text;
        }

        /// <summary>
        /// IDirtyCheckerインターフェースのDetectDirtイベントを発生させるオブジェクトを受け取る
        /// </summary>
        public void Attach(IDirtyChecker checker)
        {
            // Only one checker is kept, and a later Attach replaces the earlier one.
            this._Checker = checker;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 指定されたバイト数の入力文字を返す
        /// </summary>
        private string GetSelectedText(string inputText, int remainByteCount)
        {
            char[] chars = inputText.ToCharArray();
            Encoding enc = Encoding.GetEncoding("Shift-JIS");
            int cutCharLength = 0;
            string cutString = "";

            // Builds the longest prefix that fits in remainByteCount by adding each char's
            // Shift-JIS size. Example: "aあb" with 2 bytes left: 'a' brings the total to 1, 'あ'
            // would bring it to 3, so the loop stops and returns "a".
            foreach (char c in chars)
            {
                cutCharLength = cutCharLength + enc.GetByteCount(Convert.ToString(c));
                // Stops at the first char that overflows, so shorter chars after it are not tried.
                // With remainByteCount 0 the result is empty.
                if (remainByteCount < cutCharLength)
                    break;
                cutString = cutString + c; 
            }
            return cutString;
        }

        /// <summary>
        /// 文字列を判定して入力を許可するか判定する
        /// </summary>
        /// <returns>判定結果</returns>
        /// <remarks>判定の条件はフィールドにて宣言した変数によって決定される</remarks>
        private bool CheckAttribute(string str)
        {
            // Each disabled class rejects the string when its SysFunctions check returns true. The
            // first match returns false and skips the remaining checks. OnChar passes one
            // character, while the paste paths pass the whole clipboard text.
            if (_InputAlphaUpper == false) {
                if (SysFunctions.CheckInputAlphaUpper(str)) 
                {
				    return false;
                }
            }

            if (_InputAlphaLower == false)
            {
                if (SysFunctions.CheckInputAlphaLower(str))
                {
                    return false;
                }
            }

            if (_InputNumeric == false)
            {
                if (SysFunctions.CheckInputNumeric(str))
                {
                    return false;
                }
            }

            if (_InputKanaHalf == false)
            {
                if (SysFunctions.CheckInputKanaHalf(str))
                {
                    return false;
                }
            }

            if (_Input2Byte == false)
            {
                if (SysFunctions.CheckInput2Byte(str))
                {
                    return false;
                }
            }

            if (_InputSymbol == false)
            {
                if (SysFunctions.CheckInputSymbol(str))
                {
                    return false;
                }
            }

            if (_InputSpace == false)
            {
                if (SysFunctions.CheckInputSpace(str))
                {
                    return false;
                }
            }
            // Reached when no disabled class matched, including when every flag is true.
            return true;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// フォーカス離脱時のイベント
        /// </summary>
        private void BizTextBox_Validated(Object sender, System.EventArgs e)
        {
            try
            {
                // Reporting needs DirtyCheck on, Text different from InitValue and an attached
                // checker. It fires again on every Validated while the text stays different.
                if (this._IsDirtyCheck)
                {
                    if (this.IsDirty() && this._Checker != null)
                    {
                        this._Checker.OnDetectDirt();
                    }
                }
                // Cleared so that the next mouse click after focus returns takes the select-all
                // path in MouseDown.
                this._PreFocusName = "";
                if (this._IsColorCheck) 
                { 
                    // Restores the colour captured on the first Enter.
                    this.BackColor = this._DefaultBackColor;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォーカス取得時のイベント
        /// </summary>
        private void BizTextBox_Enter(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (this._IsHighLight)
                {//入力文字列の全選択を行う場合
                    // When focus arrives with the left button held, the select-all is left to
                    // BizTextBox_MouseDown. For keyboard focus it is done here, and the recorded
                    // name stops MouseDown from repeating it.
                    if (Control.MouseButtons != MouseButtons.Left)
                    {
                        TextBox box = (TextBox)sender;
                        box.Select();
                        box.SelectAll();
                        this._PreFocusName = ((TextBox)sender).Name;
                    }
                }

                if (this.ReadOnly == false)
                {//読み取り専用以外の場合
                    // ImeMode is captured only on an Enter while not ReadOnly, so a box that is
                    // ReadOnly whenever it is entered never captures it.
                    if (this._IsGetDefaultIME == false)
                    {//デフォルトのImeModeが未取得の場合
                        this._IsGetDefaultIME = true;
                        this._DefaultIme = this.ImeMode;
                    }

                    if (this._IsImeControl)
                    {//ImeModeを固定する場合
                        this.ImeMode = this._DefaultIme;
                    }
                }

                // Must run before FocusColor is applied below, otherwise the captured default
                // would be the focus colour.
                if (this._IsGetDefaultBackColor == false)
                {
                    this._IsGetDefaultBackColor = true;
                    this._DefaultBackColor = this.BackColor;
                }

                if (this._IsColorCheck) 
                {//フォーカス取得者の背景色を着色する場合
                    this.BackColor = this._FocusColor;
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// マウスボタン押下時のイベント
        /// </summary>
        private void BizTextBox_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (this._IsHighLight)
                {//入力文字列の全選択を行う場合
                    // Selects all only on the first click since focus arrived or since Validated.
                    // Later clicks while focused skip this, because the recorded name now matches.
                    if (this._PreFocusName != ((TextBox)sender).Name)
                    {
                        ((TextBox)sender).Select();
                        ((TextBox)sender).SelectAll();
                        this._PreFocusName = ((TextBox)sender).Name;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Enterキー押下時のイベント
        /// </summary>
        private void BizTextBox_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // '\r' is a control character, so OnChar lets it through and the WM_CHAR message
                // reaches the base handler that raises KeyPress.
                if (this._IsEnterMove && e.KeyChar == '\r')
                {//改行コードを受け取ったのであれば
                    // Walks up Parent links until it finds a Form. SelectNextControl then moves
                    // forward through tab-stop controls, including nested ones, and wraps at the
                    // end.
                    Control parentctl = this;
                    //フォームまで親コントロールをたどる
                    do
                    {
                        parentctl = parentctl.Parent;
                    } while (!(parentctl is Form));
                    //フォーカス移動
                    parentctl.SelectNextControl(this, true, true, true, true);
                    // Marking the key handled keeps the carriage return from reaching the base
                    // text box.
                    e.Handled = true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// キー入力時のイベント
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Intercepts typed characters and pastes before the base text box processes them.
            // Every other message goes straight to base.WndProc.
            switch (m.Msg)
            {
                case 0x0102: // WM_CHAR
                    {
                        // WParam carries the character code. OnChar runs before base.WndProc, so
                        // it sees Text and SelectedText as they were before this keystroke.
                        System.Windows.Forms.KeyPressEventArgs e = new System.Windows.Forms.KeyPressEventArgs(
                                        (char)m.WParam.ToInt32());
                        this.OnChar(e);
                        // フラグだけを管理するのではなく、入力された文字に対して判定を行う。
                        if (e.Handled) {
                            // Returning skips base.WndProc, so the character is never inserted and
                            // no KeyPress event is raised for it.
                            return;
                        }
                        break;
                    }
                // Paste is taken over only when the character limit could hold more bytes than
                // MaxByteLength allows. For example, MaxLength 10 can hold 20 bytes of two-byte
                // characters, so a MaxByteLength of 15 needs the byte check. Otherwise the base
                // paste handles it, once the text has passed the same character-class check.
                case 0x0302: // WM_PASTE
                    {
					    if(this.MaxLength * 2 > this.MaxByteLength)
					    {
                            // OnPaste inserts the text itself, so returning keeps the base paste
                            // from inserting it a second time.
                            this.OnPaste(new System.EventArgs());
                            return;
                        }
                        // Clipboard text that fails CheckAttribute is dropped whole. Non-text
                        // clipboard content gives null and is left to the base paste.
                        object pasteText = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                        if (pasteText != null && CheckAttribute(pasteText.ToString()) == false)
                        {
                            return;
                        }
                        break;
                    }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Sets e.Handled when the character fails the class check or would push the Shift_JIS byte
        /// count past MaxByteLength, and WndProc then drops the message.
        /// </summary>
        protected virtual void OnChar(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Control characters skip both the class check and the byte check, so the byte limit
            // never blocks them.
            if (char.IsControl(e.KeyChar)) {
            return; // Ignore control characters like Backspace, Delete, Enter, Escape, etc.
            }

            if (CheckAttribute(e.KeyChar.ToString()) == false)
            {
				e.Handled = true;
			}

            // The size after the keystroke is the current text plus the new character minus the
            // selection it replaces. Example: with Text "abc" (3 bytes), nothing selected and
            // MaxByteLength 4, typing "あ" (2 bytes) gives 3 + 2 - 0 = 5 > 4, so it is rejected.
            // With "c" selected the total is 4 and the character is accepted.
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            int current = enc.GetByteCount(this.Text);
            int add = enc.GetByteCount(e.KeyChar.ToString());
            int selected = enc.GetByteCount(this.SelectedText);
             // 入力可能最大文字数を超える場合はキー入力を無効に
             if ((current + add - selected) > MaxByteLength)
             {
                e.Handled = true;
             }
        }
                
        /// <summary>
        /// Pastes the Unicode clipboard text in place of the selection, cut to the remaining byte
        /// budget. Text that fails CheckAttribute, or a budget already used up, inserts nothing.
        /// </summary>
        protected virtual void OnPaste(System.EventArgs e)
        {
            object pasteText = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            if (pasteText == null) {
                return;
            }
            if (CheckAttribute(pasteText.ToString()) == false)
            {
                return;
            }

            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            string str = pasteText.ToString();
            int current = enc.GetByteCount(this.Text);
            int add = enc.GetByteCount(str);
            int selected = enc.GetByteCount(this.SelectedText);
            // The budget left once the selection is replaced. Example: MaxByteLength 10 and Text
            // of 8 bytes with 2 bytes selected give remain 4, and pasting "あいう" (6 bytes) is cut
            // by GetSelectedText to "あい".
            int remain = MaxByteLength - (current - selected);

            // remain can be zero or negative when Text already fills or exceeds MaxByteLength, for
            // instance after a smaller limit is set, and nothing is pasted then.
            if (remain <= 0)
            {
                return;
            }
            else if (remain >= add) // 入力可能最大文字数を超えない場合
            {
                // Assigning SelectedText replaces the selection, or inserts at the caret when
                // nothing is selected.
                this.SelectedText = str;
            }
            else // 入力可能最大文字数を超える場合
            {
                // 貼付けようとしているテキストを 切捨て
                this.SelectedText = GetSelectedText(str, remain);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, not on the finalizer path.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。 
        /// </summary> 
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(19, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 19);
            this.textBox1.TabIndex = 0;
            this.ResumeLayout(false);
        }
    }
}
