/*
 * Extends the standard Button so that, when ColorCheck is on, it paints itself with FocusColor on
 * focus or a left click and repaints its earlier background when focus leaves. The constructor
 * records the visual-style flag and colour, runs the designer setup and then hooks the Enter,
 * Leave and MouseDown handlers. The Enter handler captures the background once, at the first
 * focus, and the Leave handler restores that colour together with the recorded visual-style flag.
 * All three handlers read the same ColorCheck and FocusColor fields, so changing either at run
 * time takes effect on the next event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// ToolboxBitmap reuses the standard Button icon in the designer toolbox, and the default
    /// property and event decide what the designer selects and which handler a double-click
    /// creates.
    /// </summary>
    [
    ToolboxBitmap(typeof(Button)),
    DefaultProperty("Name"),
    DefaultEvent("Click")
    ]

    /// <summary>
    /// 既存のButtonを拡張したコントロールクラス
    /// </summary>
    public class BizButton : Button
    {
        private Button button1;

        #region メンバ変数

        /// <summary>
        /// 着色チェックフラグ
        /// </summary>
        private bool _IsColorCheck;

        /// <summary>
        /// フォーカス着色エリア
        /// </summary>
        private Color _FocusColor;

        /// <summary>
        /// デフォルト背景色
        /// </summary>
        private Color _DefaultBackColor;

        /// <summary>
        /// デフォルト背景色取得フラグ
        /// </summary>
        private bool _IsGetDefaultBackColor;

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
            // The designer container is disposed only on an explicit Dispose (disposing true), not
            // on the finalizer path; the base call runs in both cases and comes last.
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
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            this.ResumeLayout(false);

        }

        #endregion (コンポーネント デザイナースクリプト)

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region 背景色以外は必ずbutton1をベースにして再設定
        /// <summary>
        /// Filled once in InitializeVariable, which runs before InitializeComponent, so these hold
        /// the defaults of a freshly constructed button.
        /// </summary>
        private bool _UseVisualStyleBackColor = false;
        /// <summary>
        /// The field initializer runs before the constructor body, so _FirstTime is true at the
        /// first call to InitializeVariable and the capture branch is taken.
        /// </summary>
        private bool _FirstTime = true;
        private Color useBackColor = Color.Transparent;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BizButton()
        {
            // 変数の初期化
            InitializeVariable();

            // コンポーネント初期化
            InitializeComponent();

            // 各イベントを有効にする
            EnableEvent();
        }

        #region 変数の初期化

        /// <summary>
        /// 変数の初期化
        /// </summary>
        private void InitializeVariable()
        {
            // フォーカス着色は
            _IsColorCheck = false;

            // フォーカス着色色
            _FocusColor = Color.Transparent;

            // 初期着色取得フラグはオフ
            _IsGetDefaultBackColor = false;

            #region 背景色以外は必ずbutton1をベースにして再設定

            // InitializeVariable is private and called only from the constructor, so this branch
            // runs once per instance; clearing _FirstTime keeps any later call from overwriting
            // the captured values.
            if (_FirstTime)
            {
                // 最初の1回のみ再設定を行います。
                _UseVisualStyleBackColor = this.UseVisualStyleBackColor;
                useBackColor = this.BackColor;
                _FirstTime = false; // 最初の1回のみ再設定を行います。
            }

            #endregion

        }

        #endregion

        #region 各イベントを有効にする

        /// <summary>
        /// 各イベントを有効にする
        /// </summary>
        private void EnableEvent()
        {
            // Enterイベント
            this.Enter += new EventHandler(BizButton_Enter);

            // Leaveイベント
            this.Leave += new EventHandler(BizButton_Leave);

            // MouseDownイベント
            this.MouseDown += new MouseEventHandler(BizButton_MouseDown);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// フォーカス着色フラグを取得または設定します
        /// </summary>
        [Category("BizControls"),
        Description("フォーカス取得時ボタンをFocusColorで設定した色に着色するかどうかを取得または設定します。"),
        DefaultValue(false)
        ]
        public bool ColorCheck
        {
            get { return _IsColorCheck; }
            set { _IsColorCheck = value; }
        }

        /// <summary>
        /// フォーカス着色エリアを取得または設定します
        /// </summary>
        [DebuggerDisplay("{NameAndARGBValue}"),
        Category("BizControls"),
        Description("ColorCheck有効時、フォーカス取得時に着色する色を取得または設定します。"),
        TypeConverter(typeof(ColorConverter)),
        DefaultValue(typeof(Color), "Transparent")
        ]
        public Color FocusColor
        {
            // Changing FocusColor while the button has focus does not repaint it; the new colour
            // is used at the next Enter or left click.
            get { return _FocusColor; }
            set { _FocusColor = value; }
        }

        #endregion

        #region BizButtonのイベント

        /// <summary>
        /// Enterイベント
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizButton_Enter(object sender_, EventArgs e_)
        {
            try
            {
                // The flag is never cleared, so the colour captured here is the one at the very
                // first focus; BackColor changes made in code later are not picked up for
                // restoring.
                if (!_IsGetDefaultBackColor)
                {
                    // 初期着色取得フラグがオフならば
                    _IsGetDefaultBackColor = true;      // 初期着色取得フラグをオンにし
                    // Captured before the focus colour is applied below, so it holds the pre-focus
                    // colour; this happens even when ColorCheck is off at that moment.
                    _DefaultBackColor = BackColor;      // 初期着色色を取得する
                }

                // Example: ColorCheck true, FocusColor yellow, button starting in the Control
                // colour: the first Enter stores Control and paints yellow, and Leave paints
                // Control again.
                if (_IsColorCheck)
                {
                    // 着色フラグがオンの時、フォーカス取得時に
                    BackColor = _FocusColor;            // 設定着色色で着色する
                }
            }
            catch
            {
                // A bare throw rethrows the same exception with its original stack trace, so this
                // try/catch does not change how errors propagate.
                throw;
            }
        }

        /// <summary>
        /// Leaveイベント
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizButton_Leave(object sender_, EventArgs e_)
        {
            try
            {
                // Leave does nothing with ColorCheck off, so turning the flag off while the button
                // has focus leaves the focus colour in place after focus moves away.
                if (!_IsColorCheck)
                {
                    // 着色フラグがオフならば
                    return;                             // 何もしない
                }

                // 着色フラグがオン時はフォーカスを失う時に初期色に戻す処理を行う
                this.ResetBackColor();
                // ResetBackColor first clears the explicitly set colour, then the colour captured
                // at the first Enter is assigned.
                this.BackColor = _DefaultBackColor;
                // Written after BackColor so that the visual-style flag recorded at construction
                // is the one left in effect, whatever the BackColor assignment did to it.
                this.UseVisualStyleBackColor = _UseVisualStyleBackColor;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// MouseDownイベント
        /// </summary>
        /// <param name="sender_"></param>
        /// <param name="e_"></param>
        private void BizButton_MouseDown(object sender_, MouseEventArgs e_)
        {
            try
            {
                // Right and middle clicks leave the colour unchanged. This handler does not
                // capture _DefaultBackColor, so the colour restored on Leave still comes from the
                // Enter handler.
                if (e_.Button.Equals(MouseButtons.Left))
                {
                    // マウスの左ボタンがおされた時
                    if (!_IsColorCheck)
                    {
                        // 着色フラグがオフならば
                        return;                         // 何もしない
                    }

                    // 着色フラグがオンの時、フォーカス取得時に
                    BackColor = _FocusColor;            // 設定着色色で着色する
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
