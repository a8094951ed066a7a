/*
 * Extends CheckBox with three independent options: tinting the background with CheckedColor while
 * checked, reporting a changed state to an attached IDirtyChecker, and moving focus to the next
 * control on the Enter key. The constructor sets the flags, runs the designer setup, hooks
 * CheckedChanged, Validated and KeyPress, and only then records the visual-style flag. InitValue
 * sets the baseline that IsDirty compares against. Validated calls the checker's OnDetectDirt only
 * when DirtyCheck is on, the state differs from that baseline and a checker has been attached
 * through Attach.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// Attributes placed before the doc comment still apply to the class; with CheckedChanged as
    /// the default event, double-clicking the control in the designer creates a handler for it.
    /// </summary>
    [
    ToolboxBitmap(typeof(CheckBox)),
    DefaultProperty("Checked"),
    DefaultEvent("CheckedChanged")
    ]
    /// <summary>
    /// 既存のCheckBoxを拡張したコントロールクラスです
    /// </summary>
    public class BizCheckBox : CheckBox, IDirtyCheckable
    {
        private CheckBox checkBox1;

        #region メンバ変数

        /// <summary>
        /// 初期値
        /// </summary>
        private bool _InitValue;

        /// <summary>
        /// IDirtyCheckerオブジェクト
        /// </summary>
        private IDirtyChecker _Checker;

        /// <summary>
        /// 本体値チェックフラグ
        /// </summary>
        private bool _IsDirtyCheck;

        /// <summary>
        /// フォーカス移動フラグ
        /// </summary>
        private bool _IsEnterMove;

        /// <summary>
        /// 着色フラグ
        /// </summary>
        private bool _IsColorCheck;

        /// <summary>
        /// 着色エリア
        /// </summary>
        private Color _CheckedColor;

        /// <summary>
        /// デフォルト背景色
        /// </summary>
        private Color _DefaultBackColor;

        #endregion

        #region 実装と破棄

        /// <summary>
        /// この ContainerControl によって使用されているすべてのリソースを破棄します。 
        /// </summary>
        /// <param name="disposing_"> 
        /// マネージ リソースを破棄する場合は true を指定し、破棄しない場合は false。 
        /// </param> 
        protected override void Dispose(bool disposing_)
        {
            if (disposing_ && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing_);
        }

        #endregion
        #region コンポーネント デザイナースクリプト

        /// <summary>
        ///  デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コードエディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(104, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.ResumeLayout(false);

        }

        #endregion (コンポーネント デザイナースクリプト)

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region 背景色以外は必ずcheckBox1をベースにして再設定
        /// <summary>
        /// Recorded in the constructor after InitializeComponent and written back on uncheck, so
        /// unchecking with ColorCheck on returns the control to the visual-style setting it had
        /// when constructed.
        /// </summary>
        private bool _UseVisualStyleBackColor = false;
        private bool _FirstTime = true;
        private Color useBackColor = Color.Transparent;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BizCheckBox()
        {
            //
            // 変数の初期化
            // 
            InitializeVariable();

            //
            // 初期化
            //
            InitializeComponent();

            //
            // イベント関連の定義
            //
            EnableEvent();

            #region 背景色以外は必ずcheckBox1をベースにして再設定

            // This runs after EnableEvent, so the handlers are already hooked; _FirstTime is still
            // true here, which makes this a one-time capture per instance.
            if (_FirstTime)
            {
                // 最初の1回のみ再設定を行います。
                _UseVisualStyleBackColor = this.UseVisualStyleBackColor;
                useBackColor = this.BackColor;
                _FirstTime = false; // 最初の1回のみ再設定を行います。
            }

            #endregion
        }

        #region 変数の初期化

        /// <summary>
        /// 変数の初期化
        /// </summary>
        private void InitializeVariable()
        {
            // 初期値の取得
            _InitValue = this.Checked;

            // 変更チェックをしない
            _IsDirtyCheck = false;

            // 着色しない
            _IsColorCheck = false;

            // 着色色を透明にする
            _CheckedColor = Color.Transparent;
        }

        #endregion

        #region 内部イベントの定義

        /// <summary>
        /// 内部イベントの定義
        /// </summary>
        private void EnableEvent()
        {
            // チェック状態が変わった時
            this.CheckedChanged += new EventHandler(BizCheckBox_CheckedChanged);

            // Validated fires after focus leaves and validation succeeds, so the dirty state is
            // reported when the user moves on rather than on every click.
            this.Validated += new EventHandler(BizCheckBox_Validated);
            // KeyPress drives the Enter-to-next-control behaviour controlled by EnterMove.
            this.KeyPress += new KeyPressEventHandler(BizCheckBox_KeyPress);
        }

        #endregion

        /// <summary>
        /// 本体値の変更チェック
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            // Compares only with the stored baseline, not with the previous state: checking and
            // then unchecking an initially unchecked box makes IsDirty false again.
            return _InitValue != this.Checked;
        }

        /// <summary>
        /// IDirtyCheckerを設定する
        /// </summary>
        /// <param name="aChecker"></param>
        public void Attach(IDirtyChecker aChecker)
        {
            // A later call replaces the earlier checker; passing null turns notifications off,
            // because Validated tests for null before calling it.
            _Checker = aChecker;
        }

        #region プロパティ

        /// <summary>
        /// 初期値を取得または設定します
        /// </summary>
        [Category("BizControls"),
        Description("入力値の変化を検知するために使用する初期値を取得または設定します。"),
        DefaultValue(false)
        ]
        public bool InitValue
        {
            get { return _InitValue; }
            set
            {
                // Checked is set before the baseline, so any CheckedChanged raised here runs with
                // the old baseline and may apply CheckedColor. Example: InitValue = true on an
                // unchecked box checks it, fires CheckedChanged, then stores true, so IsDirty()
                // returns false.
                this.Checked = value;
                _InitValue = value;
            }
        }

        /// <summary>
        /// 本体値チェックフラグを取得または設定します
        /// </summary>
        [Category("BizControls"),
        Description("入力値の変化を検知するかどうかを取得または設定します。"),
        DefaultValue(false)
        ]
        public bool DirtyCheck
        {
            get { return _IsDirtyCheck; }
            set { _IsDirtyCheck = value; }
        }

        /// <summary>
        /// Enter押下時、フォーカスを移動するかを取得または設定します。
        /// </summary>
        [Category("BizControls"),
        Description("Enterキー押下時、フォーカス移動するかどうかを取得または設定します。"),
        DefaultValue(false)
        ]
        public bool EnterMove
        {
            get { return _IsEnterMove; }
            set { _IsEnterMove = value; }
        }

        /// <summary>
        /// 着色フラグを取得または設定します
        /// </summary>
        [Category("BizControls"),
        Description("選択されたチェックボックスの背景色を指定色に着色するかどうかを取得または設定します。"),
        DefaultValue(false)
        ]
        public bool ColorCheck
        {
            get { return _IsColorCheck; }
            set { _IsColorCheck = value; }
        }

        /// <summary>
        /// 着色エリアを取得または設定します
        /// </summary>
        [DebuggerDisplay("{NameAndARGBValue}"),
        Category("BizControls"),
        Description("チェック時、着色を行う場合において、着色する色を取得または設定します。" + "　" +
                    "※Appearranceプロパティが" + "Button" + "の時使用するプロパティです。"),
        TypeConverter(typeof(ColorConverter)),
        DefaultValue(typeof(Color), "Transparent")
        ]
        public Color CheckedColor
        {
            // Setting CheckedColor while the box is already checked does not repaint it; the new
            // colour takes effect at the next transition to checked.
            get { return _CheckedColor; }
            set { _CheckedColor = value; }
        }

        #endregion

        #region イベント

        /// <summary>
        /// CheckChangedイベント（チェック状態が変わった時）
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizCheckBox_CheckedChanged(object sender_, EventArgs e_)
        {
            try
            {
                // With ColorCheck off no colour is saved or changed. If the flag is turned on
                // while the box is checked, the next uncheck restores _DefaultBackColor, which is
                // still Color.Empty when no checked transition has saved a colour yet.
                if (!_IsColorCheck)
                {
                    return;
                }

                if (this.Checked)
                {
                    #region チェックされている時

                    // 背景色を透過から指定色へ
                    _DefaultBackColor = this.BackColor;
                    // The current background is saved on every transition to checked, so a colour
                    // set in code while unchecked is the one that uncheck restores.
                    this.BackColor = _CheckedColor;

                    #endregion
                }
                else
                {
                    #region チェックされていない時

                    // 背景色を指定色から透過へ
                    this.ResetBackColor();
                    // The order matters: ResetBackColor clears the explicit colour, the saved
                    // colour is assigned again, and the visual-style flag is written last so it
                    // keeps the value recorded in the constructor.
                    this.BackColor = _DefaultBackColor;
                    this.UseVisualStyleBackColor = _UseVisualStyleBackColor;

                    #endregion
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Validatedイベント
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizCheckBox_Validated(object sender_, EventArgs e_)
        {
            try
            {
                // All three conditions must hold, and short-circuiting skips IsDirty while
                // DirtyCheck is off. The checker is notified on every Validated while the value
                // still differs, not only the first time.
                if (_IsDirtyCheck && IsDirty() && (_Checker != null))
                {
                    _Checker.OnDetectDirt();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// KeyPressイベント
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizCheckBox_KeyPress(object sender_, KeyPressEventArgs e_)
        {
            try
            {
                if (this._IsEnterMove)
                {
                    // KeyPress reports the Enter key as '\r'; other characters fall through to
                    // normal CheckBox handling.
                    if (e_.KeyChar == '\r')
                    {
                        Control f = this;
                        // Walks up the Parent chain to the nearest Form, past panels, group boxes
                        // and other containers, so that SelectNextControl works on the whole
                        // form's tab order.
                        while (!(f is Form))
                        {
                            f = f.Parent;
                        }
                        // The arguments mean: start after this control, move forward, consider
                        // only tab-stop controls, include nested children, and wrap around after
                        // the last control.
                        f.SelectNextControl(this, true, true, true, true);
                        // Marking the key handled stops the control from processing the Enter
                        // character any further.
                        e_.Handled = true;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

    }
}
