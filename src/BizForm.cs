using System;
using System.ComponentModel;     // 属性

namespace BizControls
{
    #region 規定の標準コントロール Form
    /// <summary>
    /// 規定の標準コントロール Form
    /// </summary>
    public class BizForm : System.Windows.Forms.Form
    {
        #region Private 定数

        /// <summary>
        /// [×]ボタンを押下した時に送られてくるメッセージ定数
        /// </summary>
        private const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// RemoveMenu 関数 の wFlags パラメータで使用するフラグ
        /// </summary>
        private const uint MF_BYCOMMAND = 0;

        #endregion

        #region Private 属性値フィールド
        /// <summary>
        /// フォームの[×]ボタンを使用可能かどうかのフラグ
        /// </summary>
        private bool _CloseMenuEnabled;

        /// <summary>
        /// フォームのクローズを許可しないをリセットするためのフラグ 
        /// </summary>
        private bool allowCloseCommand;
        #endregion

        #region GetSystemMenu 関数 の 宣言
        /// <summary>
        /// フォームのシステムメニューへのアクセスを可能にします
        /// </summary>
        /// <param name="hWnd">フォームのウインドウハンドルを指定します</param>
        /// <param name="bRevert">false：変更用にシステムメニューを取り出します。true：システムメニューを既定の状態に戻します。</param>
        /// <returns>システムメニューのハンドルを返します。</returns>
        [System.Runtime.InteropServices.DllImport("USER32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        #endregion

        #region RemoveMenu 関数
        /// <summary>
        /// システムメニュー（X ボタン）の削除を行います。
        /// </summary>
        /// <param name="hMenu">削除するメニューアイテムを含むメニューハンドルを指定します。</param>
        /// <param name="nPosition">削除するメニューの名前または位置による識別子を指定します。</param>
        /// <param name="wFlags">フラグ定数 MF_BYCOMMAND が指定可能です。nPositionの処理方法を swFlags が制御します。</param>
        /// <returns>成功すれば true、失敗すれば false</returns>
        [System.Runtime.InteropServices.DllImport("USER32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern UInt32 RemoveMenu(IntPtr hMenu, UInt32 nPosition, UInt32 wFlags);
        #endregion

        #region DrawMenuBar
        /// <summary>
        /// 指定したウィンドウのメニューバーを再描画します。
        /// </summary>
        /// <param name="hWnd">ウィンドウのハンドル</param>
        /// <returns>成功すれば true、失敗すれば false</returns>
        [System.Runtime.InteropServices.DllImport("USER32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern UInt32 DrawMenuBar(IntPtr hWnd);
        #endregion

        #region メソッド
        #region Dispose
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true、破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "BizForm";
        }
        #endregion
        #endregion


        #region コンポーネント デザイナ変数

        /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// 初期設定
        /// </summary>
        public BizForm()
        {
            InitializeComponent();

            // By default the [×] button is disabled while close commands are still allowed, so
            // ALT+F4 still closes the form.
            this._CloseMenuEnabled = false;
            this.allowCloseCommand = true;
        }

        #region CloseMenuEnabled
        /// <summary>
        /// フォーム右上の[×]ボタンがユーザーとの対話に応答できるかどうかを示す値を設定および取得します。
        /// </summary>
        [Category("BizControls"), DefaultValue("False"), Description("フォーム右上の[×]ボタンがユーザーとの対話に応答できるかどうかを示す値を取得または設定します。 true:[×]ボタンが押せる false:[×]ボタンが押せない（初期値）")]
        public bool CloseMenuEnabled
        {
            get { return _CloseMenuEnabled; }
            set
            {
                _CloseMenuEnabled = value;
                if (!_CloseMenuEnabled)
                {
                    // Removing SC_CLOSE from the system menu also greys out the [×] button.
                    // Reading Handle creates the window if it does not exist yet.
                    IntPtr hSubMenu = GetSystemMenu(this.Handle, false);
                    RemoveMenu(hSubMenu, SC_CLOSE, MF_BYCOMMAND);
                }
                else
                {
                    // Passing true restores the default system menu, which brings the close item
                    // back. The returned handle is not needed.
                    GetSystemMenu(this.Handle, true);
                    DrawMenuBar(this.Handle);
                }
            }
        }
        #endregion

        #region AllowCloseCommand
        /// <summary>
        /// フォームを閉じるコマンド（ALT+F4）又は、フォーム右上の[×]ボタンを押下し、フォームを閉じると示す値を設定および取得します。
        /// </summary>
        [Category("BizControls"), DefaultValue("True"), Description("フォームを閉じるコマンド（ALT+F4）又は、フォーム右上の[×]ボタンを押下し、フォームを閉じるかどうかを示す値を取得または設定します。 true:フォームを閉じる（初期値） false:フォームを閉じない。")]
        public bool AllowCloseCommand
        {
            get { return this.allowCloseCommand; }
            set { this.allowCloseCommand = value; }
        }
        #endregion

        #region Onload
        /// <summary>
        /// フォーム読み込み時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // フォームの右上のクローズボタン（[×]ボタン）を使用可能にするか
                if (!_CloseMenuEnabled)
                {
                    // The setting is applied again at load, because a value set in the designer
                    // may be assigned before the window exists.
                    IntPtr hSubMenu = GetSystemMenu(this.Handle, false);
                    RemoveMenu(hSubMenu, SC_CLOSE, MF_BYCOMMAND);
                }
                else
                {
                    GetSystemMenu(this.Handle, true);
                    DrawMenuBar(this.Handle);
                }

                base.OnLoad(e);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region OverrideProcedureの発生
        /// <summary>
        /// オーバーライドされた Windows メッセージ
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m) 
        {
            // 274 is WM_SYSCOMMAND. The close command from the [×] button, the system menu,
            // ALT+F4 or a double-click on the icon arrives here, and returning early stops it from
            // reaching the form. The low four bits are used by the system, so they are masked off.
            // Close() called from code does not go through this path.
            if (m.Msg == 274 && (m.WParam.ToInt32() & 0xFFF0) == SC_CLOSE)
            {
                // 閉じるが無効であれば
                if (!this.AllowCloseCommand)
                {
                    return;
                }
            }
            base.WndProc(ref m);
        }
        #endregion

        #region ロードイベント OnLoadform
        /// <summary>
        /// オーバーライドされた Initialize
        /// </summary>
        public virtual void OnLoadForm()
        { }
        #endregion
    }
    #endregion
}
