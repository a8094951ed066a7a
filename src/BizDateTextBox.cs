/*
 * Date-entry MaskedTextBox with the mask 0000/00/00 that filters typed and pasted input, tracks
 * whether the value has changed, and can open a calendar dialog on F4. WndProc intercepts WM_CHAR
 * and WM_PASTE: characters go through OnChar, which applies CheckAttribute and a Shift-JIS byte
 * limit, and pastes go through OnPaste, which cuts clipboard text to the remaining bytes with
 * GetSelectedText. The Enter, MouseDown and Validated handlers share _PreFocusName, the captured
 * IME mode and the captured back color. Together they select all text on entry, color the box on
 * focus and restore it on leaving, notify the IDirtyChecker given to Attach, and clear text that
 * does not parse as a date. KeyPress moves focus on Enter when EnterMove is set, and KeyDown
 * handles Ctrl+A, Delete, F3 and F4 only when ShowCalendar is set.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;

// SysToolクラス
using SysTools;

/** <summary>BizControlsに含まれる制御の名前空間</summary> */
namespace BizControls
{
    /** <summary>BizControlsに含まれるDate入力を拡張したカスタムコントロールクラス</summary> */
    // デフォルトのイベント
    [DefaultEvent("TextChanged")]
    // ツールボックスのアイコン
    [ToolboxBitmap(typeof(TextBox))]
    // 初期表示テキスト
    [DefaultProperty("Text")]

    public class BizDateTextBox : MaskedTextBox, IDirtyCheckable
    {

        #region 列挙型

            // カレンダーのサイズ列挙
            public enum CalendarFontSize { Small, Large };

        #endregion

        #region 宣言・初期化

            // 入力最大byte数
            private int _MaxByteLength;

            // 英字大文字入力可フラグ
            private bool _InputAlphaUpper;
            // 英字小文字入力可フラグ
            private bool _InputAlphaLower;
            // 数値入力可フラグ
            private bool _InputNumeric;
            // カナ半角入力可フラグ
            private bool _InputKanaHalf;
            // 2バイト入力可フラグ
            private bool _Input2Byte;
            // 記号入力可フラグ
            private bool _InputSymbol;
            // スペース入力可フラグ
            private bool _InputSpace;

            // 初期値
            private string _InitValue;
            // 入力値の変化を検知するためのクラス
            private IDirtyChecker _Checker;
            // 入力値の変化を検知する
            private bool _IsDirtyCheck;
            // 背景色を着色するフラグ
            private bool _IsColorCheck;
            // コントロールにフォーカスがあたった時に入力値を全選択状態にする
            private bool _IsHighLight;
            // Enterキー押下時にフォーカス移動するフラグ
            private bool _IsEnterMove;
            // コントロールの背景色を保持する変数
            public Color _DefaultBackColor;
            // コントロールにフォーカスがあたった事を判定するためのコントロール名
            private string _PreFocusName;
            // IME設定を指定したIMEを維持するか
            private bool _IsImeControl;
            // 指定したIME設定を保持する
            private ImeMode _DefaultIme;
            // IMEモードを取得したかどうか判定するフラグ
            private bool _IsGetDefaultIME;
            // 背景色を取得したかどうか判定するフラグ
            private bool _IsGetDefaultBackColor;
            // カレンダー表示を行うフラグ
            private bool _IsShowCalendar;
            // カレンダーの表示位置
            public int _CalendarL;
            public int _CalendarT;
            // 今日の日付表示を行うフラグ
            private bool _IsShowToday;
            // 今日の日付を囲う
            private bool _IsShowTodayCircle;
            // フォントサイズ
            private CalendarFontSize _CalendarFontSize;
            // フォーカス時の色
            private Color _FocusColor;

            // デザイナで配置したマスク付きテキストボックス
            private MaskedTextBox maskedTextBox1;
            // コンポーネント
            private IContainer components = null;
            
        #endregion

        #region コンストラクタ

        /** <summary>コンストラクタ</summary> */
        public BizDateTextBox()
        {
            // Field defaults are assigned before any handler is attached, so the option flags the
            // handlers read start from known values; property values set later by the form
            // override them.
            InitializeComponent();
            InitializeVariable();

            // The mask fixes the shape yyyy/MM/dd with digit positions only, and '_' marks
            // unfilled positions; its ten characters match the 10-byte limit held in
            // _MaxByteLength.
            this.Mask = "0000/00/00";
            this.PromptChar = '_';
            
            // Handlers are attached last, after the mask is set, so setting the mask raises none
            // of this class's handlers.
            EnableEvent();
        }

        #endregion

        #region プロパティ

        /** <summary>入力値の変化を検知するために使用する初期値を取得または設定します。</summary>	 */
        [Category("BizControls")]
        [Description("入力値の変化を検知するために使用する初期値を取得または設定します。")]
        [DefaultValue("")]
        public string InitValue
        {
            get { return _InitValue; }
            // Text is assigned before _InitValue, and IsDirty later compares both without slashes,
            // so InitValue = "20240305" and the masked display "2024/03/05" count as unchanged.
            set { this.Text = value; _InitValue = value; }
        }

        /** <summary>Value取得</summary> */
        public int Value 
        {
            get 
            {
		 		// Slashes are removed and blanks trimmed first, so a box with no digits returns 0
		 		// rather than reaching the conversion.
		 		if (string.IsNullOrEmpty(this.Text.Replace("/", "").Trim()))
		 		{
		 			return 0;
		 		}
		 		else
		 		{
		 			// The digits become a yyyyMMdd number: "2024/03/05" yields 20240305.
		 			return Convert.ToInt32(this.Text.Trim().Replace("/", ""));
		 		}
            }
        }

        /** <summary>入力値の変化を検知するかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("入力値の変化を検知するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool DirtyCheck
        {
            get { return _IsDirtyCheck; }
            set { _IsDirtyCheck = value; }
        }

        /** <summary>フォーカス取得時、背景色を指定色に着色するかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("フォーカス取得時、背景色を指定色に着色するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool ColorCheck
        {
            get { return _IsColorCheck; }
            set { _IsColorCheck = value; }
        }

        /** <summary>Enterキー押下時、フォーカス移動するかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool EnterMove
        {
            // EnterMove also affects the F4 calendar: after a date is taken with Return, or the
            // dialog closes with an unhandled key, focus moves on.
            get { return _IsEnterMove; }
            set { _IsEnterMove = value; }
        }

        /** <summary>フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("フォーカス取得時、文字列を全選択状態にするかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool HighLight
        {
            get { return _IsHighLight; }
            set { _IsHighLight = value; }
        }

        /** <summary>ImeModeプロパティで設定した値を維持するかどうか取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("ImeModeプロパティで設定した値を維持するかどうか取得または設定します。")]
        [DefaultValue(false)]
        public bool IMEControl
        {
            // IMEControl takes effect on each Enter, restoring the mode captured at the first
            // Enter while the box was editable.
            get { return _IsImeControl; }
            set { _IsImeControl = value; }
        }

        /** <summary>F4キー押下時、カレンダーを表示するかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("F4キー押下時、カレンダーを表示するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool ShowCalendar
        {
            // ShowCalendar gates the whole KeyDown handler, so Ctrl+A, Delete and F3 depend on it
            // as well as F4.
            get { return _IsShowCalendar; }
            set { _IsShowCalendar = value; }
        }

        /** <summary>カレンダー機能使用時、今日の日付欄を表示するかどうかを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("カレンダー機能使用時、今日の日付欄を表示するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool ShowToday
        {
            get { return _IsShowToday; }
            set { _IsShowToday = value; }
        }

        /** <summary>カレンダー機能使用時、今日の日付を囲むかどうか取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("カレンダー機能使用時、今日の日付を囲むかどうか取得または設定します。")]
        [DefaultValue(false)]
        public bool ShowTodayCircle
        {
            get { return _IsShowTodayCircle; }
            set { _IsShowTodayCircle = value; }
        }

        /** <summary>カレンダー使用時、カレンダーの表示フォントサイズを取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("カレンダー使用時、カレンダーの表示フォントサイズを取得または設定します。")]
        [DefaultValue(CalendarFontSize.Small)]
        public CalendarFontSize CalenderFont
        {
            get { return _CalendarFontSize; }
            set { _CalendarFontSize = value; }
        }

        /** <summary>フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。</summary> */
        [Category("BizControls")]
        [Description("フォーカス取得時、着色を行う場合において、着色する色を取得または設定します。")]
        [DefaultValue(typeof(Color), "Window")]
        [TypeConverter(typeof(System.Drawing.ColorConverter))]
        public Color FocusColor
        {
            // FocusColor is applied in the Enter handler only when ColorCheck is true.
            get { return _FocusColor; }
            set { _FocusColor = value; }
        }
        #endregion

        #region 関数

        // **********
        // 変数初期化
        // **********
        /** <summary>変数の初期化</summary> */
        private void InitializeVariable()
        {
                
            // 入力最大byte数
            _MaxByteLength = 10;
            // 英字大文字入力可フラグ
            _InputAlphaUpper = false;
            // 英字小文字入力可フラグ
            _InputAlphaLower = false;
            // 数値入力可フラグ
            _InputNumeric = true;
            // カナ半角入力可フラグ
            _InputKanaHalf = false;
            // 2バイト入力可フラグ
            _Input2Byte = false;
            // 記号入力可フラグ
            _InputSymbol = false;
            // スペース入力可フラグ
            _InputSpace = false;

            // 初期値
            _InitValue = "";
            
            // 入力値の変更チェック
            _IsDirtyCheck = false;
            // 背景色を着色するフラグ
            _IsColorCheck = false;
            // コントロールにフォーカスがあたった時に入力値を全選択状態にする
            _IsHighLight = false;
            // Enterキー押下時にフォーカス移動する
            _IsEnterMove = false;

            // カレンダー表示フラグ
            _IsShowCalendar = false;
            _CalendarL = 0;
            _CalendarT = 0;
            // 今日の日付表示フラグ
            _IsShowToday = false;
            // 今日の日付を囲う
            _IsShowTodayCircle = false;

            // フォーカス時の色設定
            _FocusColor = SystemColors.Window;
            
            // 初期値はfalse
            _IsGetDefaultBackColor = false;
            // Both capture flags start false so the first Enter event records the IME mode and
            // back color in effect at that time.
            _IsGetDefaultIME = false;

        }
        // ********
        // イベント
        // ********
        /** <summary>各イベントにイベント関数を登録</summary> */
        private void EnableEvent()
        {
            // コントロール初期処理
            this.Enter += new EventHandler(BizDateTextBox_Enter);
            // 全選択のため
            this.MouseDown += new MouseEventHandler(BizDateTextBox_MouseDown);
            // 次のコントロールにフォーカスを移すため
            this.KeyPress += new KeyPressEventHandler(BizDateTextBox_KeyPress);
            // カレンダー呼出
            this.KeyDown += new KeyEventHandler(BizDateTextBox_KeyDown);
            // フォーカス離脱時の入力チェック
            this.Validated += new EventHandler(BizDateTextBox_Validated);
        }
        /** <summary>入力値が初期値から変更されたかチェック</summary> */
        public bool IsDirty()
        {
            // Both sides are compared without the mask's slashes and blanks, so an empty box
            // matches "" and "2024/03/05" matches "20240305".
            return (_InitValue ?? "").Replace("/", "").Trim() != Text.Replace("/", "").Trim();
        }
        // *********
        // メソッド
        // *********
        /** <summary>入力値の変化を通知するインスタンスを設定</summary> */
        public void Attach(IDirtyChecker checker)
        {
            // A single checker is kept; a later Attach replaces it, and Validated notifies it only
            // when DirtyCheck is on and IsDirty returns true.
            _Checker = checker;
        }
        /** <summary>入力値から指定したバイト数で文字列を返す</summary> */
        // 引数：入力値
        // 引数：残りバイト数
        // 戻り値：入力値
        private string GetSelectedText(string inputText, int remainByteCount)
        {
            // 入力文字列char
            char[] charStr = inputText.ToCharArray();
            // エンコード
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift-JIS");
            // 入力文字のbyte数
            int charByteLength = 0;
            // 戻り文字列
            string resultStr = "";
            // foreach
            foreach (char c in charStr)
            {
                
                // 入力文字のbyte数計算
                charByteLength += enc.GetByteCount(Convert.ToString(c));
                // 入力文字のbyte数が利用可能byte数を超える場合、抜ける
                if (remainByteCount < charByteLength) { break; }
                // Characters are kept while the running Shift-JIS total fits, and the loop stops
                // at the first one that would overflow: with 3 bytes left "12345" gives "123", and
                // "１２" (two bytes each) gives "１".
                resultStr = resultStr + c;

            }
            // 戻す
            return resultStr;
        }

        /** <summary>指定文字列の入力チェック</summary> */
        private bool CheckAttribute(string str, bool isPaste)
        {

            // 英字大文字入力可フラグ
            if (!_InputAlphaUpper)
            {
                // 英字大文字なら正、falseにして戻す
                if (SysFunctions.CheckInputAlphaUpper(str)) { return false; }
            }
            // 英字小文字入力可フラグ
            if (!_InputAlphaLower)
            {
                // 英字小文字なら正、falseにして戻す
                if (SysFunctions.CheckInputAlphaLower(str)) { return false; }
            }
            // 数値入力可フラグ
            if (!_InputNumeric)
            {
                // 数値なら正、falseにして戻す
                if (SysFunctions.CheckInputNumeric(str)) { return false; }
            }
            // カナ半角入力可フラグ
            if (!_InputKanaHalf)
            {
                // カナ半角なら正、falseにして戻す
                if (SysFunctions.CheckInputKanaHalf(str)) { return false; }
            }
            // 2バイト入力可フラグ
            if (!_Input2Byte)
            {
                // 2バイトなら正、falseにして戻す
                if (SysFunctions.CheckInput2Byte(str)) { return false; }
            }
            // 記号入力可フラグ
            if (!_InputSymbol)
            {
                // The ranges here are !-. , :-@ , [-` and {-~, so unlike
                // SysFunctions.CheckInputSymbol a '/' is not counted as a symbol; digits fall
                // outside every range.
                Regex reg1 = null;
                // !と#
                // |$|&|'|(|)|
                // *|+|,|-|.|
                // :|;|<|=|>|?|@|
                // [|\|]|^|_|`|
                // {|||}|~
                reg1 = new Regex("^.*[!-.:-@\\[-`{-~]+.*$");
                if (reg1.IsMatch(str)) { return false; }
            }
            // スペース入力可フラグ
            if (!_InputSpace)
            {
                // スペースなら正、falseにして戻す
                if (SysFunctions.CheckInputSpace(str)) { return false; }
            }

            // Reaching here means no disabled class matched; with the defaults only digits pass,
            // so '5' returns true while 'a' fails the lower-case check and ' ' fails the space
            // check.
            return true;
        }

        // **********
        // オーバーライド
        // **********
        /** <summary>キー入力文字の補正</summary> */
        // 詳しくはhttp://codezine.jp/article/detail/3597参照
        protected override void WndProc(ref Message windowsMessage)
        {
            // WM_CHAR and WM_PASTE are intercepted before the base MaskedTextBox sees them; every
            // other message goes straight to base.WndProc.
            switch (windowsMessage.Msg)
            {
                // OnChar marks the character handled when CheckAttribute rejects it, or when the
                // Shift-JIS bytes of Text plus the character minus the selection exceed 10; a full
                // "2024/03/05" with nothing selected gives 10+1-0=11 and is refused. Control
                // characters such as Enter or Backspace skip both checks, which is how a carriage
                // return still reaches the KeyPress handler.
                case 0x0102: // WM_CHAR
                    // 入力された文字を取得
                    KeyPressEventArgs keyPressEventArgs = new KeyPressEventArgs((char)windowsMessage.WParam.ToInt32());
                    // CHAR処理を実行するメソッドOnCharを呼び出す
                    OnChar(keyPressEventArgs);
                    // 入力拒否の場合は基本処理を行わない
                    if (keyPressEventArgs.Handled) { return; }
                    // Accepted characters fall through to base.WndProc, which performs the normal
                    // masked insertion.
                    break;

                    // ペースト時の処理
		 		case 0x0302: // WM_PASTE
                    // クリップボードの補正処理OnPasteを呼び出す
                    OnPaste(new EventArgs());
                    // OnPaste counts bytes without slashes or spaces and allows _MaxByteLength
                    // minus (entered minus selected): with "20240305" entered and "03" selected
                    // that is 10-(8-2)=4, so pasting "1234567" inserts "1234". Returning keeps the
                    // base class from pasting on its own, so clipboard text enters only through
                    // OnPaste's SelectedText assignment, and not at all when CheckAttribute
                    // rejects it or no bytes remain.
                    return;
            }
     
            // 基本クラス(親クラス)のWndProcメソッドで通常の処理
            base.WndProc(ref windowsMessage);
        }

        /** <summary>入力時の判定用メソッド</summary> */
        protected virtual void OnChar(KeyPressEventArgs e)
        {
            // コントロールキーが押されている場合は以下の処理をスキップ
            if (Char.IsControl(e.KeyChar)) { return; }

            // 入力チェック
            // 入力不正なら、入力しないようにする
            if (!CheckAttribute(e.KeyChar.ToString(), false)) { e.Handled = true; }

            // エンコード
            System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");

            // 入力済み文字のbyte数
            int totalLength = sjisEnc.GetByteCount(this.Text);
            // 入力文字のbyte数
            int inputByteLength = sjisEnc.GetByteCount(e.KeyChar.ToString());
            // 選択した文字のbyte数
            int selectedLength = sjisEnc.GetByteCount(this.SelectedText);

            // 超過分があったら入力拒否
            if (totalLength + inputByteLength - selectedLength > _MaxByteLength) { e.Handled = true; }
        }

        /** <summary>貼付け時の判定用メソッド</summary> */
        protected virtual void OnPaste(EventArgs e)
        {
            // クリップボードの文字を取得
            object data = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            // 空だったら処理中断
            if (data == null) { return; }

            // 入力可であるか判定
            if (!CheckAttribute(data.ToString(), true)) { return; }


            // エンコード
            System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
            // 貼付け前の文字列
            string pasteText = data.ToString();


            // 選択位置
            int selectionStart = 0;// 0start
            // 入力済み文字の総Byte数をカウント(マスクの区切りと空き桁は入力済みに数えない)
            int totalLength = sjisEnc.GetByteCount(this.Text.Replace("/", "").Replace(" ", ""));
            // クリップボードの文字数を取得
            int pasteTextLength = sjisEnc.GetByteCount(pasteText);
            // 選択した文字数
            int selectedLength = sjisEnc.GetByteCount(this.SelectedText.Replace("/", "").Replace(" ", ""));

            // 残り入力可能Byte数を計算
            int remainStrByte = _MaxByteLength - (totalLength - selectionStart - selectedLength);
            // 0だったら入力処理を行わない
            if (remainStrByte <= 0) { return; }

            // 残り入力可能Byteの方が貼付け文字の文字数と同じ、もしくは多ければそのまま貼付け
            if (remainStrByte >= pasteTextLength)
            {
                // 貼付け後の結果を反映	
                this.SelectedText = pasteText;
            }
            // 残り入力可能Byteの方が貼付け文字の文字数より小さいとき
            else
            {
                // 残りByte分で作成した文字を貼る
                this.SelectedText = GetSelectedText(pasteText, remainStrByte);
            }
        }

        // **********
        // イベント
        // **********
        /** <summary>初期処理</summary> */
        private void BizDateTextBox_Enter(object sender, EventArgs e)
        {
            // Each handler's catch only rethrows, so exceptions propagate unchanged to the caller.
            try
            {
                    // フォーカス時に全選択状態にするかどうか
                if (_IsHighLight)
                {
                    // マウスの左ボタンが押されていない場合
                    if (Control.MouseButtons != MouseButtons.Left)
                    {
                        // Only entry without the left button down selects here; when focus arrives
                        // by a left click, the MouseDown handler does the selection instead.
                        MaskedTextBox CurrentObj = (MaskedTextBox)sender;
                        CurrentObj.Select();
                        CurrentObj.SelectAll();
                        // Recording the name tells MouseDown that this entry already selected the
                        // text, so the next click while focused does not select again.
                        _PreFocusName = ((MaskedTextBox)sender).Name;
                    }
                }

                // A ReadOnly box neither captures nor enforces the IME mode.
                if (!ReadOnly)
                {
                    // 一度しか実行しない処理
                    if (!_IsGetDefaultIME)
                    {
                        // The flag limits the capture to the first editable Enter, so the mode
                        // seen then is the one restored on every later Enter when IMEControl is
                        // true.
                        _IsGetDefaultIME = true;
                        // 初期IME状態の取得
                        _DefaultIme = ImeMode;
                    }
                    // imeコントロール補正
                    if (_IsImeControl) { ImeMode = _DefaultIme; }
                }

                // 一度しか実行しない処理
                if (!_IsGetDefaultBackColor)
                {
                    // The color is captured on the first Enter, before any focus coloring, so
                    // Validated restores the original color and not FocusColor.
                    _IsGetDefaultBackColor = true;
                    // 背景色を取得しておく
                    _DefaultBackColor = this.BackColor;
                }

                // フォーカス時に着色するかどうか
                if (_IsColorCheck) { BackColor = _FocusColor; }

            }
            catch
            {
                throw;
            }
        }

        /** <summary>フォーカスずれ処理</summary> */
        private void BizDateTextBox_Validated(object sender, EventArgs e)
        {
            try
            {
                // 入力値が初期値のままか判定するかどうか
                if (_IsDirtyCheck)
                {
                    // 入力値が初期値と異なるかどうか
                    if (IsDirty())
                    {
                        // インスタンスがあるかどうか
                        if (_Checker != null)
                        {
                            // インスタンス通知を行う
                            _Checker.OnDetectDirt();
                        }
                    }
                }
                //入力値が日付として解釈できるかどうか 解釈できない場合は空で戻す
               DateTime date;
               // Runs after the dirty check, so the checker is notified about the text as entered
               // even when it is then cleared. Parsing uses the current culture; an impossible
               // date such as "2024/02/30" fails and empties the box.
               if (!DateTime.TryParse(Text.Trim(), out date))
               {
                   this.Text = "";
               }
               

                // フォーカスがあたったかどうか判定するコントロール名をクリアしておく
                _PreFocusName = "";
                
                // フォーカス時に着色した背景色を戻すかどうか
                if (_IsColorCheck) { BackColor = _DefaultBackColor; }
            }
            catch
            {
                throw;
            }
        }

        /** <summary>マウスが押された時の動作</summary> */
        private void BizDateTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // 文字列を全選択状態にするかどうか
                if (_IsHighLight)
                {
                    // フォーカスがあたった時に前回フォーカスが当たっていたコンポーネントの名前と異なったら
                    if (_PreFocusName != ((MaskedTextBox)sender).Name)
                    {
                        // 該当コントロールを取得
                        ((MaskedTextBox)sender).Select();
                        // 全選択
                        ((MaskedTextBox)sender).SelectAll();
                        // Storing the name stops later clicks from reselecting until Validated
                        // clears it on leaving, so only the first click after entry selects all.
                        _PreFocusName = ((MaskedTextBox)sender).Name;
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /** <summary>キーが押された時の動作</summary> */
        // 入力時エンター押下制御
        private void BizDateTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (_IsEnterMove)
                {
                    // A carriage return gets here because OnChar lets control characters through
                    // to the base processing.
                    if (e.KeyChar == '\r')
                    {
                        // 親フォームを探す
                        // The walk up to the Form assumes one exists above this control. With no
                        // Form ancestor, Parent eventually becomes null and the loop throws.
                        Control targetCtrl = this;
                        // フォームにたどり着くまでループ
                        do { targetCtrl = targetCtrl.Parent; } while (!(targetCtrl is Form));
                        // 次のTABストップのコントロールへ前方に循環してフォーカス移動
                        targetCtrl.SelectNextControl(this, true, true, true, true);
                        // Enterキーが押された動作を無効にする。
                        e.Handled = true;
                    }
                }
                }
            catch
            {
                throw;
            }

        }

        /** <summary>コントロールのキーイベントからKeyDownイベントを発生させるとき発生</summary> */
        private void BizDateTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // カレンダー表示を行うかどうか
                if (_IsShowCalendar)
                {
                    // Alt + F4 でソフトを終了可能なようにしておく
                    if (e.Alt == true && e.KeyCode == Keys.F4) { return; }
                    // Ctrl + A の場合
                    else if (e.Control == true && e.KeyCode == Keys.A)
                    {
                        // 該当コントロールを取得
                        Select();
                        // 全選択
                        SelectAll();
                    }
                    // Deleteキー押下の場合
                    else if (e.KeyCode == Keys.Delete)
                    {
                        // Clear empties the whole box even when only part of it is selected.
                        Clear();
                    }
                    // 今日の日付表示機能
                    // F3キー押下の場合
                    if (e.KeyCode == Keys.F3)
                    {
                        // The eight digits fill the mask's digit positions, so the box shows
                        // today's date as yyyy/MM/dd.
                        this.Text = DateTime.Today.ToString("yyyyMMdd");
                    }

                    // F4キー押下の場合
                    else if (e.KeyCode == Keys.F4)
                    {
                        DateTime currentParseDate;
                        // If the text does not parse, currentParseDate stays DateTime.MinValue,
                        // so the limit check below passes and the calendar still opens.
                        DateTime.TryParse(this.Text, out currentParseDate);

                        //現在の入力日時の年が9998年より後の時はカレンダー表示を行わない
                        DateTime limitDate;
                        // A current date later than 9998/12/31, which can only fall in year 9999,
                        // leaves the calendar closed.
                        DateTime.TryParse("9998/12/31", out limitDate);

                        if (currentParseDate > limitDate)
                        {
                            return;
                        }


                        // カレンダー呼出
                        BizCalendar cal = new BizCalendar((Control)sender);

                        // フォントサイズ判定
                        if (CalenderFont == CalendarFontSize.Large)
                        {
                            // A new Font is created on each opening and disposed after the dialog
                            // closes, together with the calendar.
                            cal.bizCalendar1.Font = new Font("ＭＳ ゴシック", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
                        }
                        else
                        {
                            cal.bizCalendar1.Font = new Font("ＭＳ ゴシック", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
                        }
                        
                        // 今日の日付表示判定
                        if (ShowToday)
                        {
                            cal.bizCalendar1.ShowToday = true;
                        }
                        else
                        {
                            cal.bizCalendar1.ShowToday = false;
                        }

                        // 今日の日付を囲うかどうか
                        if (ShowTodayCircle)
                        {
                            cal.bizCalendar1.ShowTodayCircle = true;
                        }
                        else
                        {
                            cal.bizCalendar1.ShowTodayCircle = false;
                        }

                        DateTime calDate;
                        // 入力値が日付でなければ今日の日付を使用
                        if (DateTime.TryParse(this.Text, out calDate))
                        {
                            cal.Calendar.SetDate(calDate);
                        }
                        else
                        {
                            cal.Calendar.SetDate(DateTime.Now);
                        }

                        // カレンダー表示
                        cal.ShowDialog(this.FindForm());

                        // 選択日な場合、入力値に代入
                        if (cal.ExitClicks != 1)
                        {
                            // Return or an ExitClicks of 0 copies SelectionStart as yyyyMMdd; an
                            // ExitClicks of 1 skips every branch and leaves the text unchanged.
                            if ((cal.ExitKey == Keys.Return) || (cal.ExitClicks == 0))
                            {
                                // 選択した日付を代入する
                                this.Text = cal.Calendar.SelectionStart.ToString("yyyyMMdd");

                                // 入力時エンター押下制御
                                if (_IsEnterMove)
                                {
                                    // Shiftキー押下時は逆方向
                                    bool forward = (ModifierKeys & Keys.Shift) != Keys.Shift;
                                    // forward is true when Shift is not held, so focus moves
                                    // forward by default and backward with Shift. This line uses
                                    // the direct Parent, not the Form.
                                    this.Parent.SelectNextControl(this, forward, true, true, true);
                                }
                            }
                            else if ((cal.ExitKey == Keys.Tab) || (cal.ExitKey == (Keys.Shift | Keys.Tab)))
                            {
                                // Shiftキー押下時は逆方向
                                bool forward = (ModifierKeys & Keys.Shift) != Keys.Shift;
                                // Tab and Shift+Tab always move focus, in the direction given by
                                // the Shift state at this moment, within the direct Parent.
                                this.Parent.SelectNextControl(this, forward, true, true, true);
                            }
                            else if (cal.ExitKey == Keys.Escape || cal.ExitKey == Keys.F4)
                            {
                                // 何もしない
                            }
                            else
                            {
                                // 入力時エンター押下制御
                                if (_IsEnterMove)
                                {
                                    // Shiftキー押下時は逆方向
                                    bool forward = (ModifierKeys & Keys.Shift) != Keys.Shift;
                                    // Any other exit key moves focus only when EnterMove is set.
                                    this.Parent.SelectNextControl(this, forward, true, true, true);
                                }
                            }
                        }
                        // 閉じたカレンダーとフォントを破棄する
                        cal.bizCalendar1.Font.Dispose();
                        // The font and the dialog are released on every path that opened the
                        // calendar, including an ExitClicks of 1.
                        cal.Dispose();


                    }
                }

                }
            catch
            {
                throw;
            }

        }

        #endregion

        #region コンポーネント

        /** <summary>使用中のリソースをすべてクリーンアップします。</summary> */
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when managed resources are being released;
            // base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /** <summary>コンポーネントの初期化</summary> */
        private void InitializeComponent()
        {
            this.maskedTextBox1 = new MaskedTextBox();
            this.SuspendLayout();
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.Location = new Point(0, 0);
            this.maskedTextBox1.Mask = "0000/00/00";
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new Size(100, 19);
            this.maskedTextBox1.TabIndex = 0;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
