/*
 * Edits an IPv4 address as four small part boxes laid over a read-only base box that shows the dot
 * prompt. The constructor puts the parts into _InputList in left-to-right order and hooks the same
 * handlers to each, so colouring, selection, key navigation and IME mode are shared across all
 * four. _IsArrowFocus is raised around programmatic moves, which keeps BizTextBox_Enter from
 * overriding the caret placement those moves choose. Text is built by ToString, which also
 * rewrites the parts in place, and the Text setter splits a parsed address back into them. On
 * validation, dirty checking compares Text with InitValue and notifies an attached IDirtyChecker
 * only when DirtyCheck is on.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace BizControls
{
    /// <summary>
    /// ＩＰアドレス入力コントロールクラス
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    //このコントロールがフォーム デザイナに追加されたときにプロパティ ウィンドウに表示される既定のプロパティを指定します
    [DefaultProperty("Text")]
    //このコントロールのプロパティ ウィンドウに表示される既定のイベントを指定します
    [DefaultEvent("TextChanged")]
    public partial class BizIPTextBox : UserControl, IDirtyCheckable, IDirtyChecker
    {
        #region 定数

        /// <summary>
        /// Text of txtIPBase, which sits behind the part boxes. It is set by the designer at start
        /// and restored when ShowsPrompt is set true; ShowsPrompt false blanks it.
        /// </summary>
        private const string _IPADDRESS_PROMPT = "   .   .   .   ";

        #endregion

        #region 変数

        /// <summary>
        /// 入力コントロールコレクション
        /// </summary>
        private List<BizTextBox> _InputList = new List<BizTextBox>();

        /// <summary>
        /// コントロールのサイズを固定するための変数
        /// </summary>
        private readonly Size _FixedSize = new Size(130, 23);

        /// <summary>
        /// 矢印で移動してきた場合のフォーカスイベント通過フラグ
        /// </summary>
        private bool _IsArrowFocus;

        /// <summary>
        /// フォーカス取得前の背景色保持用
        /// </summary>
        public System.Drawing.Color _DefaultBackColor;

        /// <summary>
        /// フォーカス取得前のIMEモード保持用
        /// </summary>
        private System.Windows.Forms.ImeMode _DefaultIme;

        /// <summary>
        /// 初期IMEモードを取得したかどうかのフラグ
        /// </summary>
        private bool _IsGetDefaultIME;

        /// <summary>
        /// 直前にフォーカスを取得したテキストボックス名
        /// </summary>
        private string _PreFocusName;

        /// <summary>
        /// 変更検知用の初期値
        /// </summary>
        private string _InitValue;

        /// <summary>
        /// 変更通知先
        /// </summary>
        private IDirtyChecker _Checker;

        /// <summary>
        /// フォーカス取得時の背景色
        /// </summary>
        private System.Drawing.Color _FocusColor;

        /// <summary>
        /// ピリオド表示フラグ
        /// </summary>
        private bool _IsShowsPrompt;

        /// <summary>
        /// テキストの配置
        /// </summary>
        private HorizontalAlignment textAlign;

        /// <summary>
        /// 全選択フラグ
        /// </summary>
        private bool _IsHighLight;

        /// <summary>
        /// 着色フラグ
        /// </summary>
        private bool _IsColorCheck;

        /// <summary>
        /// Enterキーでのフォーカス移動フラグ
        /// </summary>
        private bool _IsEnterMove;

        /// <summary>
        /// IMEモード維持フラグ
        /// </summary>
        private bool _IsIMEControl;

        /// <summary>
        /// 変更検知フラグ
        /// </summary>
        private bool _IsDirtyCheck;

        /// <summary>
        /// 自動フォーカス移動フラグ
        /// </summary>
        private bool _IsAutoMove;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BizIPTextBox()
        {
            // Must run first, because it creates the part boxes that are added to the list below;
            // before it runs those fields are null.
            InitializeComponent();

            // An empty InitValue matches the "" that ToString returns for a blank control, so a
            // fresh, untouched control is not dirty.
            this._InitValue = "";
            this._FocusColor = System.Drawing.SystemColors.Window;
            this._IsShowsPrompt = true;
            this._IsArrowFocus = false;

            // Only the four parts go into the list. txtIPBase stays out, so the emptiness test in
            // ToString never sees its prompt text, and the loops that colour the parts or copy the
            // IME mode handle it separately.
            this._InputList.Add(this.txtIP1st);
            this._InputList.Add(this.txtIP2nd);
            this._InputList.Add(this.txtIP3rd);
            this._InputList.Add(this.txtIP4th);

            foreach (BizTextBox txt in this._InputList)
            {
                //フォーカス取得イベント(着色時に利用)
                txt.GotFocus += new EventHandler(this.BizTextBox_GotFocus);
                //フォーカス解放イベント(着色時に利用)
                txt.LostFocus += new EventHandler(this.BizTextBox_LostFocus);
                //キー押下(Enterによる移動時に利用)
                txt.KeyPress += new KeyPressEventHandler(this.BizTextBox_KeyPress);
                //フォーカス取得イベント(全選択時に利用)
                txt.Enter += new EventHandler(this.BizTextBox_Enter);
                //マウスのクリックイベント(全選択時に利用)
                txt.MouseDown += new MouseEventHandler(this.BizTextBox_MouseDown);
                //カーソルが抜けた場合(全選択時に利用)
                txt.Leave += new EventHandler(this.BizTextBox_Leave);

                // KeyDown handles arrow, Backspace and period navigation between the parts.
                // TextChanged and Leave of each part are wired in InitializeComponent instead.
                txt.KeyDown += new KeyEventHandler(this.txtIP_KeyDown);

                txt.ImeModeChanged += new EventHandler(this.txt_ImeModeChanged);
            }

            // The base box is read-only and has TabStop false, but a click can still focus it. Its
            // Enter handler passes focus on to the first part.
            this.txtIPBase.Enter += new EventHandler(this.txtIPBase_Enter);
        }

        #endregion

        #region 突き抜けイベント

        /// <summary>
        /// フォーカスが入ったイベント
        /// </summary>
        protected override void OnEnter(System.EventArgs e)
        {
            try
            {
                base.OnEnter(e);

                // Any entry into the control lands on the first part, whatever part was focused
                // last time. Once the first part is active, the entry that its selection raises
                // again ends here.
                if (this.ActiveControl != this.txtIP1st)
                {
                    this.txtIP1st.Select();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 変更点チェックのためのvalidated
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            // Base runs first, so Validated subscribers run before the checker is told. IsDirty
            // reads Text, which rewrites the parts as a side effect, as described at ToString.
            base.OnValidated(e);

            if (this._IsDirtyCheck && this.IsDirty() && this._Checker != null)
            {
                this._Checker.OnDetectDirt();
            }
        }

        /// <summary>
        /// Resizeイベント
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            try
            {
                // Any resize is snapped back to 130 by 23. Setting Size raises another resize only
                // when the size actually changes, and that second pass finds the size already
                // fixed.
                this.Size = this._FixedSize;
                base.OnResize(e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォントが変わった場合に弾くイベント（フォントサイズのブレを修整する）
        /// </summary>
        protected override void OnFontChanged(System.EventArgs e)
        {
            try
            {
                base.OnFontChanged(e);

                // Any font change is overridden with the fixed 12 point font, because the part
                // positions and the prompt spacing assume that width; base runs first so the
                // change still propagates. The font is set only when it differs by value, so the
                // change it raises ends here.
                Font fixedFont = new Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                if (!fixedFont.Equals(this.Font))
                {
                    this.Font = fixedFont;
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region public メソッド

        /// <summary>
        /// このコントロールの文字列に関する情報を返します
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //テキストボックス内に入力されているか
            Predicate<BizTextBox> pred = (textBox) =>
            {
                // A part counts as empty when it is "" or holds only white space, because
                // TrimEnd(null) strips trailing white space.
                return string.IsNullOrEmpty(textBox.Text.TrimEnd(null));
            };

            string rtn;

            #region 値の判断

            //入力されているかどうか
            if(this._InputList.TrueForAll(pred))
            {
                // With all four parts empty the result is "", which matches the default InitValue.
                rtn = "";
            }
            else
            {
                //IPアドレスの各テキストボックスの値をループで整形する
                foreach (TextBox textBox in this._InputList)
                {
                    //スペースなどはＩＰアドレスとして不正なので、TrimEndで捨てて、""だった場合には0にする。
                    if (textBox.Text.TrimEnd(null) == "")
                    {
                        textBox.Text = "0";
                    }

                    //先頭の0も取る(数として読めない部分はそのまま返す)
                    int number;
                    // Text that is not a number, such as "abc", is left as it is and appears in
                    // the result. No range check is made here either: "300" passes unchanged. The
                    // range is checked only on Leave, by IsCorrect.
                    if (int.TryParse(textBox.Text, out number))
                    {
                        // Reformatting the parsed number drops leading zeros, so "007" becomes
                        // "7".
                        textBox.Text = string.Format("{0}", number);
                    }
                }

                // Built from the four fields directly, in their fixed order, and not from the
                // list.
                rtn = this.txtIP1st.Text + "." + this.txtIP2nd.Text + "." + this.txtIP3rd.Text + "." + this.txtIP4th.Text;
            }

            #endregion

            return rtn;
        }

        #endregion

        #region protected メソッド

        /// <summary>
        /// 指定された数値が範囲に収まっているかを判定する
        /// </summary>
        /// <param name="number">文字列数値</param>
        /// <returns>bool値</returns>
        protected bool IsCorrect(string number)
        {
            // An empty part is treated as 0 and counts as valid. A non-number, a negative value
            // or a value above 255 fails.
            number = number == "" ? "0" : number;

            int convert;
            // int.TryParse with its default style also accepts surrounding white space and a
            // leading sign, so " 12" and "+12" pass, and "-0" parses to 0 and passes.
            bool retcode = int.TryParse(number, out convert);

            if (!retcode)
            {
                return false;
            }

            if (convert > 255 || convert < 0)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region IDirtyCheckable

        /// <summary>
        /// 初期値から値が変更されているかどうかを返す
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            return _InitValue != this.Text;
        }

        #endregion

        #region IDirtyChecker

        /// <summary>
        /// IDirtyCheckerインスタンスの指定されたオブジェクトをアタッチする
        /// </summary>
        /// <param name="aChecker">IDirtyChecherインスタンス</param>
        public void Attach(IDirtyChecker aChecker)
        {
            // Only one checker is kept: a later Attach replaces the earlier one, and attaching
            // null stops notifications.
            _Checker = aChecker;
        }

        /// <summary>
        /// コントロールが変更されたときに発生する
        /// </summary>
        public void OnDetectDirt()
        {
            // Passes a change notice from elsewhere up to the attached checker, so checkers can be
            // chained. Nothing happens when DirtyCheck is off or no checker is attached.
            if (this._IsDirtyCheck && this._Checker != null)
            {
                this._Checker.OnDetectDirt();
            }
        }

        #endregion

        #region private メソッド

        /// <summary>
        /// デフォルトの背景色を取得する
        /// </summary>
        /// <returns>背景色</returns>
        private System.Drawing.Color GetBackColor()
        {
            // Returns the colour that BizTextBox_GotFocus recorded from this control's BackColor.
            // Colouring changes only the child boxes, so that recorded value is not the focus
            // colour.
            return this._DefaultBackColor;
        }

        #endregion

        #region public プロパティ

        /// <summary>
        /// テキストボックス上にピリオドを表示するかどうかの値を取得または設定する
        /// </summary>
        [Category("BizControls"),
         Description("テキストボックス上にピリオドを表示するかどうかの値を取得または設定します。"),
         DefaultValue(true)]
        public bool ShowsPrompt
        {
            get
            {
                return _IsShowsPrompt;
            }
            set
            {
                // Only the base box text changes; the part boxes are not touched.
                if (value)
                {
                    this.txtIPBase.Text = _IPADDRESS_PROMPT;
                }
                else
                {
                    this.txtIPBase.Text = "";
                }

                this._IsShowsPrompt = value;
            }
        }

        /// <summary>
        /// テキストをどのように配置するかを取得または設定する
        /// </summary>
        [Category("BizControls"),
         Description("テキストをどのように配置するかを取得または設定します。")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.textAlign;
            }
            set
            {
                // Applied to each of the four parts only; the base box keeps its own alignment.
                foreach (TextBox txt in this._InputList)
                {
                    txt.TextAlign = value;
                }

                this.textAlign = value;
            }
        }

        /// <summary>
        /// フォーカス取得時に全選択の着色を行うかどうか設定する
        /// </summary>
        [Category("BizControls"),
         Description("フォーカス取得時文字列を全選択状態にするかどうか指定します。"),
         DefaultValue(false)]
        public bool HighLight
        {
            get
            {
                return this._IsHighLight;
            }
            set
            {
                // Read by BizTextBox_Enter and BizTextBox_MouseDown, and by the KeyDown and
                // TextChanged moves, where it selects the whole next part instead of placing the
                // caret at its start.
                this._IsHighLight = value;
            }
        }

        /// <summary>
        /// フォーカス取得時に着色を行うかどうか設定する
        /// </summary>
        [Category("BizControls"),
         Description("フォーカス取得時、背景色を指定色にするかどうかを指定します。"),
         DefaultValue(false)]
        public bool ColorCheck
        {
            get
            {
                return this._IsColorCheck;
            }
            set
            {
                // Read only in BizTextBox_GotFocus and BizTextBox_LostFocus.
                this._IsColorCheck = value;
            }
        }

        /// <summary>
        /// Enterキー押下時にフォーカス移動を行うかどうかを設定する
        /// </summary>
        [Category("BizControls"),
         Description("Enterキー押下時、フォーカス移動するかどうかを指定します。"),
         DefaultValue(false)]
        public bool EnterMove
        {
            get
            {
                return _IsEnterMove;
            }
            set
            {
                // Read only in BizTextBox_KeyPress.
                _IsEnterMove = value;
            }
        }

        /// <summary>
        /// ImeModeプロパティで設定した値を維持するかどうかを設定する
        /// </summary>
        [Category("BizControls"),
         Description("ImeModeプロパティで設定した値を維持するかどうか取得または設定します。"),
         DefaultValue(false)]
        public bool IMEControl
        {
            get
            {
                return _IsIMEControl;
            }
            set
            {
                // Read in BizTextBox_Enter, which then reassigns the recorded IME mode each time
                // an editable part is entered.
                _IsIMEControl = value;
            }
        }

        /// <summary>
        /// 値の変更チェックを行うかのフラグを取得・設定する
        /// </summary>
        [Category("BizControls"),
         Description("入力値の変化を検知するかどうかを指定します。"),
         DefaultValue(false)]
        public bool DirtyCheck
        {
            get
            {
                return _IsDirtyCheck;
            }
            set
            {
                // Gates both OnValidated and OnDetectDirt.
                _IsDirtyCheck = value;
            }
        }

        /// <summary>
        /// 個々のテキストボックスのカーソルが一番最後にあった場合、Enterキー押下しなくても次の項目に飛ぶかを設定する
        /// </summary>
        [Category("BizControls"),
         Description("カーソルの位置が末尾の場合、自動でフォーカス移動するかどうか指定します。"),
         DefaultValue(false)]
        public bool AutoMove
        {
            get
            {
                return _IsAutoMove;
            }
            set
            {
                // Read only in txtIP_TextChanged.
                _IsAutoMove = value;
            }
        }

        #region オーバーライドプロパティ

        /// <summary>
        /// IPアドレス文字列を取得または設定する
        /// </summary>
        public override string Text
        {
            get
            {
                return this.ToString();
            }
            set
            {
                IPAddress outValue;
                // IPAddress.TryParse also accepts shorter forms such as "10.1" or a bare integer,
                // and the round trip through ToString expands them to four dotted parts. An IPv6
                // address parses too, but has no four parts, so it is refused like any other text.
                bool retcode = System.Net.IPAddress.TryParse(value, out outValue);

                // Null, unparsable text and IPv6 addresses all throw FormatException before any
                // part is changed.
                if (!retcode || outValue.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    throw new System.FormatException("入力した値はIPアドレスの形式ではありません。");
                }

                // Only an IPv4 address reaches here, so the split gives four parts.
                string[] ipAddr = outValue.ToString().Split('.');

                // Each assignment raises that part's TextChanged, so the AutoMove handler runs for
                // each of them.
                this.txtIP1st.Text = ipAddr[0];
                this.txtIP2nd.Text = ipAddr[1];
                this.txtIP3rd.Text = ipAddr[2];
                this.txtIP4th.Text = ipAddr[3];
            }
        }

        /// <summary>
        /// 入力値の変化を確認するための項目
        /// </summary>
        [Category("BizControls"),
         Description("入力値の変化を検知するために使用する初期値を取得または設定します。"),
         DefaultValue("")]
        public string InitValue
        {
            get
            {
                return _InitValue;
            }
            set
            {
                // Null or empty input is ignored entirely. The previous InitValue stays, and the
                // parts are left as they are.
                if (!string.IsNullOrEmpty(value))
                {
                    IPAddress val;
                    // This parse also accepts IPv6. The Text assignment below then throws
                    // FormatException before _InitValue is stored.
                    bool retcode = System.Net.IPAddress.TryParse(value, out val);

                    if (!retcode)
                    {
                        throw new System.FormatException("入力した値はIPアドレスの形式ではありません。");
                    }

                    // Text is set first, so the parts show the initial value. Rebuilding them
                    // gives the same string, so IsDirty is false right afterwards.
                    this.Text = val.ToString();

                    _InitValue = val.ToString();
                }
            }
        }

        /// <summary>
        /// フォーカス取得時の背景色を設定する
        /// </summary>
        [Category("BizControls"),
         Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。"),
         TypeConverter(typeof(ColorConverter)),
         DefaultValue(typeof(Color), "Window")]
        public Color FocusColor
        {
            get
            {
                return _FocusColor;
            }
            set
            {
                _FocusColor = value;
            }
        }

        /// <summary>
        /// 背景色を設定する
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The colour is copied to all five boxes so they look like one field.
                base.BackColor = value;
                this.txtIP1st.BackColor = value;
                this.txtIP2nd.BackColor = value;
                this.txtIP3rd.BackColor = value;
                this.txtIP4th.BackColor = value;
                this.txtIPBase.BackColor = value;
            }
        }

        /// <summary>
        /// フォントを設定する
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.txtIP1st.Font = value;
                this.txtIP2nd.Font = value;
                this.txtIP3rd.Font = value;
                this.txtIP4th.Font = value;
                this.txtIPBase.Font = value;
            }
        }

        #endregion

        #endregion

        #region コントロールイベント

        /// <summary>
        /// IMEモード変更時に発生するイベント
        /// </summary>
        protected override void OnImeModeChanged(EventArgs e)
        {
            base.OnImeModeChanged(e);

            // Pushes this control's mode down to every box. A change made in a single part is
            // spread instead by txt_ImeModeChanged.
            this.txtIP1st.ImeMode = this.ImeMode;
            this.txtIP2nd.ImeMode = this.ImeMode;
            this.txtIP3rd.ImeMode = this.ImeMode;
            this.txtIP4th.ImeMode = this.ImeMode;
            this.txtIPBase.ImeMode = this.ImeMode;
        }

        /// <summary>
        /// 数値として正しくない数値の値でフォーカスが抜けた場合に発生
        /// </summary>
        [Category("BizControls"),
         Description("IPとして無効な数値を入力している状態で、フォーカスが抜けた場合に発生します。"),
         EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler<IPEventArgs> LeaveIncorrectNumber;

        /// <summary>
        /// 数値として正しくない数値の値でフォーカスが抜けた場合のイベントを発生させる
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        protected virtual void OnLeaveIncorrectNumber(object sender, IPEventArgs e)
        {
            // The part box is passed on as sender, not this control, so a handler can tell which
            // part failed. The IPEventArgs carries no data set here.
            if (this.LeaveIncorrectNumber != null)
            {
                this.LeaveIncorrectNumber(sender, e);
            }
        }

        /// <summary>
        /// カーソルが抜けた場合に発生する
        /// </summary>
        protected void txtIP_Leave(object sender, EventArgs e)
        {
            BizTextBox txt = (BizTextBox)sender;

            // An empty part passes as 0, while "256" or "a" raise the event. Focus still leaves;
            // the event does not cancel the move.
            if (!this.IsCorrect(txt.Text))
            {
                IPEventArgs e1 = new IPEventArgs();
                //値が数値でない、もしくは255を超える場合は、LeaveIncorrectNumberイベントを発生させる。
                this.OnLeaveIncorrectNumber(sender, e1);
            }
        }

        /// <summary>
        /// キー入力のイベント
        /// </summary>
        protected void txtIP_KeyDown(object sender, KeyEventArgs e)
        {
            //TextBoxキャスト
            TextBox MyTextBox = (TextBox)sender;
            // GetNextControl follows the tab order inside this control: parts 0 to 3, then the
            // base box at 7. The early returns at the first and last part mean the target is
            // always another part, so the TextBox cast holds.
            TextBox MyNextControl;
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Back)
            {
                //左矢印、もしくはBackSpaceの場合
                if (MyTextBox.Name == "txtIP1st")
                    return;  //一番左のテキストボックスの場合

                //テキストボックスの一番最初にカーソルがあった場合
                if (MyTextBox.SelectionStart == 0)
                {
                    // Raised while focus is moved in code, so BizTextBox_Enter does not select all
                    // of the target and the caret placement below stands. It is cleared once the
                    // move ends.
                    this._IsArrowFocus = true;

                    //１つ前のコントロールを取得（移動先）
                    MyNextControl = (System.Windows.Forms.TextBox)GetNextControl(MyTextBox, false);

                    // Backspace at the start of a part removes the last character of the previous
                    // part and moves there. For example, "192" and an empty second part with the
                    // caret at 0 give "19", with the caret after the "9".
                    if (e.KeyCode == Keys.Back)
                    {
                        //Backの場合
                        if (MyNextControl.Text.Length != 0)
                        {
                            //文字列があれば、最後の文字列を削除する。
                            MyNextControl.Text = MyNextControl.Text.Substring(0, MyNextControl.Text.Length - 1);
                        }
                    }

                    MyNextControl.Select();
                    //１つ前のテキストボックスの最後にカーソルを持っていく
                    MyNextControl.Select(MyNextControl.Text.Length, 0);
                    this._IsArrowFocus = false;
                }
            }
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
            {
                //右矢印、もしくは .
                if (MyTextBox.Name == "txtIP4th")
                    return;  //一番右のテキストボックスの場合

                bool moveNext = false;

                // Right moves on when the caret is at the end or the whole text is selected. In an
                // empty part the caret at 0 equals the length 0, so it moves on at once.
                if (e.KeyCode == Keys.Right)
                {
                    //右矢印の場合
                    if (!moveNext)
                    {
                        moveNext = MyTextBox.SelectionStart == MyTextBox.Text.Length;
                    }
                    if (!moveNext)
                    {
                        moveNext = MyTextBox.SelectionLength == MyTextBox.Text.Length;
                    }
                }
                else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
                {
                    //. の場合
                    if (!moveNext)
                    {
                        // A period moves on only when the part already has text, so "." typed into
                        // an empty part stays put.
                        moveNext = !string.IsNullOrEmpty(MyTextBox.Text);
                    }
                }

                if (moveNext)
                {
                    //文字列がある、もしくはテキストボックス内の文字列の最後にカーソルがある場合の処理
                    this._IsArrowFocus = true;
                    //１つ後のコントロールを取得（移動先）
                    MyNextControl = (System.Windows.Forms.TextBox)GetNextControl(MyTextBox, true);

                    //移動先のテキストボックスにフォーカス
                    MyNextControl.Select();
                    //１つ後のテキストボックスの最初にカーソルを持っていく
                    if (this.HighLight)
                    {
                        // With HighLight the next part is fully selected; otherwise the caret goes
                        // to its start.
                        MyNextControl.SelectAll();
                    }
                    else
                    {
                        MyNextControl.Select(0, 0);
                    }

                    this._IsArrowFocus = false;
                }
            }
        }

        /// <summary>
        /// テキストボックスキー押下イベント
        /// </summary>
        private void BizTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                BizTextBox txt = (BizTextBox)sender;

                if (this._IsEnterMove && e.KeyChar == '\r')
                {
                    // From the last part the search runs from the enclosing Form, so focus leaves
                    // this control for the next tab stop on the form. The loop climbs parents
                    // until it reaches a Form.
                    if (txt.Name == "txtIP4th")
                    {
                        Control container = txt;

                        do
                        {
                            container = container.Parent;
                        }
                        while (!(container is Form));

                        container.SelectNextControl(txt, true, true, true, true);
                    }
                    else
                    {
                        // From the other parts the search runs in this control's parent with
                        // nesting on, so the next part inside this control is reached first.
                        this.Parent.SelectNextControl((Control)sender, true, true, true, true);
                    }
                    e.Handled = true;  //[Enterキー]のキー押下音を消す
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォーカスイベント
        /// </summary>
        private void BizTextBox_GotFocus(object sender, EventArgs e)
        {
            try
            {
                // Recorded on every focus of a part. Colouring changes only the children, so the
                // BackColor read here stays the real background that LostFocus restores.
                this._DefaultIme = this.ImeMode;
                this._DefaultBackColor = this.BackColor;

                if (this._IsColorCheck)
                {
                    //着色を行う場合
                    if (((TextBox)sender).Focused)
                    {
                        // All four parts and the base box take the focus colour, so the whole
                        // field is highlighted, not just the focused part.
                        foreach (TextBox txt in this._InputList)
                        {
                            txt.BackColor = this._FocusColor;
                        }

                        this.txtIPBase.BackColor = this._FocusColor;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォーカス解放イベント
        /// </summary>
        private void BizTextBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (!this._IsColorCheck)
                {
                    return;
                }

                // Every box goes back to the colour recorded at the last GotFocus.
                if (!((TextBox)sender).Focused)
                {
                    foreach (TextBox txt in this._InputList)
                    {
                        txt.BackColor = this.GetBackColor();
                    }

                    this.txtIPBase.BackColor = this.GetBackColor();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォーカス取得イベント
        /// </summary>
        private void BizTextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                if (this._IsHighLight)
                {
                    // A left-button press skips select-all here and leaves it to MouseDown.
                    // Keyboard entry selects all unless a programmatic move is under way.
                    if (Control.MouseButtons != MouseButtons.Left)
                    {
                        //左クリック以外であれば
                        if (!this._IsArrowFocus)
                        {
                            //矢印操作でのフォーカス移動でなければ
                            TextBox MyTextBox = (TextBox)sender;
                            MyTextBox.Select();
                            MyTextBox.SelectAll();
                        }
                        // Recording the name keeps a following MouseDown on the same part from
                        // selecting all again.
                        this._PreFocusName = ((TextBox)sender).Name;
                    }
                }

                if (!((TextBox)sender).ReadOnly)
                {
                    // The first editable entry records this control's ImeMode once;
                    // BizTextBox_GotFocus also records it on every focus. With IMEControl on, the
                    // recorded mode is assigned back here, and a changed mode reaches every part
                    // through OnImeModeChanged.
                    if (!this._IsGetDefaultIME)
                    {
                        //初期IMEモードを取得していなかった場合
                        this._IsGetDefaultIME = true;
                        this._DefaultIme = this.ImeMode;
                    }

                    if (this._IsIMEControl)
                    {
                        //IMEモードを維持する場合
                        this.ImeMode = this._DefaultIme;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// マウスクリックイベント
        /// </summary>
        private void BizTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (this._IsHighLight)
                {
                    // Only the first click into a part selects all. Later clicks in the same part
                    // place the caret normally until Leave clears the recorded name.
                    if (this._PreFocusName != ((TextBox)sender).Name)
                    {
                        //前にクリックしたテキストボックスでなければ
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
        /// カーソル抜けイベント
        /// </summary>
        private void BizTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                // Clearing the name lets the next click into any part select all again.
                this._PreFocusName = "";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フォーカスが入ったイベント
        /// </summary>
        private void txtIPBase_Enter(object sender, EventArgs e)
        {
            try
            {
                // The Enter handler is detached during this move, so its select-all and IME steps
                // do not run. The first part is then fully selected whatever HighLight says.
                // Removing a new delegate works because delegates with the same target and method
                // compare equal.
                this.txtIP1st.Enter -= new EventHandler(BizTextBox_Enter);

                this.txtIP1st.Select();
                this.txtIP1st.SelectAll();

                this.txtIP1st.Enter += new EventHandler(BizTextBox_Enter);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// テキスト変更イベント
        /// </summary>
        private void txtIP_TextChanged(object sender, EventArgs e)
        {
            if (this.AutoMove)
            {
                //自動で次にフォーカスが飛ぶ場合
                BizTextBox txtIP = (BizTextBox)sender;

                // 指定されたバイト数が最大バイト数未満であれば抜ける
                if (SysTools.SysFunctions.GetLenB(txtIP.Text) < txtIP.MaxByteLength)
                {
                    return;
                }

                // The last part never moves on automatically.
                if (txtIP.Name == "txtIP4th")
                {
                    return;//一番右のテキストボックスの場合
                }
                else
                {
                    // Moves only when the caret is at the end. For example, typing "192" into the
                    // first part fills its 3 bytes with the caret at 3, so focus goes to the
                    // second part. Editing in the middle of a full part stays put.
                    if (txtIP.SelectionStart == txtIP.Text.Length)
                    {
                        this._IsArrowFocus = true;
                        //１つ後のコントロールを取得（移動先）
                        TextBox MyNextControl = (TextBox)GetNextControl(txtIP, true);

                        //移動先のテキストボックスにフォーカス
                        MyNextControl.Select();
                        //１つ後のテキストボックスの最初にカーソルを持っていく
                        if (this.HighLight)
                        {
                            MyNextControl.SelectAll();
                        }
                        else
                        {
                            MyNextControl.Select(0, 0);
                        }
                        this._IsArrowFocus = false;
                    }
                }
            }
        }

        /// <summary>
        /// IME変更イベント
        /// </summary>
        private void txt_ImeModeChanged(object sender, EventArgs e)
        {
            try
            {
                // The sender's mode is copied to every part, the sender included, and to the base
                // box, so all five boxes share one mode.
                BizTextBox txtIP = (BizTextBox)sender;
                foreach (BizTextBox txt in _InputList)
                {
                    txt.ImeMode = txtIP.ImeMode;
                }

                this.txtIPBase.ImeMode = txtIP.ImeMode;
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
