/*
 * Adds change detection, optional background coloring and Enter-key focus movement to a radio
 * button. The constructor records the starting state, builds components and then wires three
 * handlers. CheckedChanged recolors the button, Validated compares Checked with the stored
 * InitValue and reports a change to the IDirtyChecker supplied through Attach, and KeyPress moves
 * focus to the next control on Enter. DirtyCheck, ColorCheck and EnterMove are read only inside
 * those handlers, so changing them takes effect on the next event without rewiring anything.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// データの変更を検知し、確認メッセージを発生させる機能を追加したラジオボタンです。
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.RadioButton))]
    [DefaultEvent("CheckedChanged")]
    [DefaultProperty("Checked")]
    public class BizRadioButton :RadioButton, IDirtyCheckable
    {
        private System.Windows.Forms.RadioButton radioButton1;
        /// <summary>
        /// 入力値の初期値（＝Checkedプロパティの値）
        /// </summary>
        private bool _InitValue;

        /// <summary>
        /// 変化確認オブジェクト
        /// </summary>
        private IDirtyChecker _Checker;

        /// <summary>
        /// 変化検知するかどうかを格納
        /// </summary>
        private bool _IsDirtyCheck;

        /// <summary>
        /// 色付きするかどうかを格納
        /// </summary>
        private bool _IsColorCheck;

        /// <summary>
        /// チェック時の着色カラーを格納
        /// </summary>
        private Color _CheckedColor;

        /// <summary>
        /// 初期状態の色を格納
        /// </summary>
        private Color _DefaultBackColor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioButton1.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton1.Location = new System.Drawing.Point(0, 0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(104, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.ResumeLayout(false);
        }
        /// <summary>
        /// クラス内で使用するコンポーネントを格納する変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the UseVisualStyleBackColor value seen at construction. The CheckedChanged handler
        /// writes it back when the button is unchecked, so the look from before the first coloring
        /// returns even after BackColor has been reassigned.
        /// </summary>
        private bool _UseVisualStyleBackColor = false;
        //初回判定用フラグ
        private bool _FirstTime = true;
        //使用している色
        private System.Drawing.Color useBackColor = System.Drawing.Color.Transparent;

        /// <summary>
        /// データの変更を検知し、確認メッセージを発生させる機能を追加したラジオボタン
        /// </summary>
        public BizRadioButton()
        {
            // 初期化メソッド
            this.InitializeVariable();
            // InitializeVariable runs first so the baseline flags and colors exist before anything
            // else runs.
            this.InitializeComponent();
            // Handlers are wired last, so setup done before this point raises no coloring or dirty
            // notification.
            this.EnableEvent();
        }

        /// <summary>
        /// 入力値の変化を検知するために使用する初期値を取得または設定します。
        /// </summary>
        [Category("BizControls"), Description("入力値の変化を検知するために使用する初期値を取得または設定します。"), DefaultValue(false)]
        public bool InitValue
        {
            // Checked is set before the baseline is stored. When the value differs, CheckedChanged
            // fires and coloring applies, and afterwards IsDirty returns false because both sides
            // match.
            set
            {
                this.Checked = value;
                _InitValue = value;
            }
            get {
                return _InitValue;
            }
        }

        /// <summary>
        /// 入力値の変化を検知するかどうかを取得または設定します。
        /// </summary>
        [Category("BizControls"), DefaultValue(false), Description("入力値の変化を検知するかどうかを取得または設定します。")]
        public bool DirtyCheck
        {
            set
            {
                _IsDirtyCheck = value;
            }
            get
            {
                return _IsDirtyCheck;
            }
        }

        /// <summary>
        /// 選択されたラジオボタンの背景色を指定色に着色するかどうかを取得または設定します。
        /// </summary>
        [Category("BizControls"), DefaultValue(false), Description("選択されたラジオボタンの背景色を指定色に着色するかどうかを取得または設定します。")]
        public bool ColorCheck
        {
            set
            {
                _IsColorCheck = value;
            }
            get
            {
                return _IsColorCheck;
            }
        }

        /// <summary>
        /// Enterキー押下時、フォーカス移動するかどうかを取得または設定します。 
        /// </summary>
        [Category("BizControls"), DefaultValue(false), Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。")]
        public bool EnterMove { get; set; }

        /// <summary>
        /// チェック時、着色を行う場合において、着色する色を取得または設定します。
        /// </summary>
        /// <remarks>
        /// Appearranceプロパティが<see cref="Appearance.Button"/>の時使用。
        /// </remarks>
        [Category("BizControls"), DefaultValue(typeof(Color), "Transparent"), DebuggerDisplay("{NameAndARGBValue}"), Description("チェック時、着色を行う場合において、着色する色を取得または設定します。　※AppearranceプロパティがButtonの時使用するプロパティです。")]
        [TypeConverterAttribute(typeof(ColorConverter))]
        public Color CheckedColor
        {
            set
            {
                _CheckedColor = value;
            }
            get
            {
                return _CheckedColor;
            }

        }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        private void InitializeVariable()
        {
            // 初期値登録
            _InitValue = this.Checked;

            // 変化検知しない
            _IsDirtyCheck = false;

            // 背景色を変更しない
            _IsColorCheck = false;

            // 色付き設定初期化
            _CheckedColor = Color.Transparent;

            //初回利用時は設定しておく。
            if (_FirstTime == true)
            {
                // Captured only once, guarded by _FirstTime, and at construction time, so later
                // designer or code changes to these properties are not picked up.
                _UseVisualStyleBackColor = this.UseVisualStyleBackColor;
                useBackColor = this.BackColor;
                _FirstTime = false;
            }

        }

        /// <summary>
        /// イベント紐づけメソッド
        /// </summary>
        private void EnableEvent()
        {
            //チェックの状態が変わったときのイベント
            this.CheckedChanged += new EventHandler(this.BizRadioButton_CheckedChanged);

            //検証イベント
            this.Validated += new EventHandler(this.BizRadioButton_Validated);

            //--KeyPressイベント--
            //キーが押された時
            this.KeyPress += new KeyPressEventHandler(BizRadioButton_KeyPress);

        }

        /// <summary>
        /// True when the current Checked state differs from the baseline. For example, with
        /// InitValue true and the user selecting another button in the group, Checked becomes false
        /// and this returns true.
        /// </summary>
        public bool IsDirty()
        {
            return this._InitValue.Equals(this.Checked) == false;
        }

        /// <summary>
        /// Stores a single checker. Calling again replaces the earlier one, and passing null stops
        /// notifications.
        /// </summary>
        public void Attach(IDirtyChecker checker)
        {
            this._Checker = checker;
        }

        /// <summary>
        /// 検証イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BizRadioButton_Validated(object sender, EventArgs e)
        {
            // Validated fires after focus leaves and validation succeeds, so a change is reported
            // on leaving the control, not at the moment of the click. All three conditions must
            // hold: DirtyCheck on, a difference from InitValue, and an attached checker.
            try
            {
                //変化検知が有効になっていて、かつ 変更があるか判定
                if (this._IsDirtyCheck == true && this.IsDirty() == true)
                {
                    //IDirtyCheckerオブジェクトが設定されていれば通知メソッドを呼び出し
                    if (this._Checker != null)
                        this._Checker.OnDetectDirt();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// チェック状態変更時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BizRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // With ColorCheck off, the background is left untouched in both directions.
                if (_IsColorCheck == true)
                {
                    if (this.Checked == true)
                    {
                        // The color in effect just before checking is saved each time, so the
                        // later uncheck restores whatever color was current at that moment.
                        _DefaultBackColor = this.BackColor;
                        this.BackColor = _CheckedColor;
                    }
                    else
                    {
                        // 背景色をリセット
                        this.ResetBackColor();

                        //元の色に戻しておく
                        this.BackColor = _DefaultBackColor;
                        // Restores the visual-style flag captured at construction after BackColor
                        // has been put back.
                        this.UseVisualStyleBackColor = _UseVisualStyleBackColor;
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// キー押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BizRadioButton_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only the carriage-return character counts as Enter here. Other keys pass through
                // untouched.
                if (EnterMove == true)
                {
                    //キーが何を押されたかを取得
                    if (e.KeyChar == '\r')
                    {
                        //「ENTER」が押された
                        Control parentControl = this;

                        //親コントロールを取得
                        while (!(parentControl is Form))
                        {
                            // Climbs the Parent chain until it reaches the Form, so the focus
                            // search covers every control on the form and not just this button's
                            // container.
                            parentControl = parentControl.Parent;
                        }

                        //入力されてるラジオボタンの親コントロールから、同じ階層{true}の中から
                        //フォーカスを探し、見つかったらフォーカスを与える{true}
                        parentControl.SelectNextControl(this, true, true, true, true);

                        // Marks the key as handled so the Enter press gets no further default
                        // processing after focus has moved.
                        e.Handled = true;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
