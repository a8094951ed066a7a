/*
 * Changes the mouse cursor while the pointer is over a node's label in a tree view. The cursor
 * shown before any change is captured once, on the first focus entry or the first mouse move with
 * ChangeCursor on. Each mouse move then sets either OnNodesCursol or that saved default, depending
 * on whether GetNodeAt finds a node and the point lies inside the node's Bounds. With ChangeCursor
 * off, mouse moves leave the cursor alone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BizControls
{
    /// <summary>
    /// ツリーコントロール(TreeView)をマウスが移動している時にカーソルの形を変えるコントロールです。
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TreeView))]
    public class BizTreeView : TreeView
    {
        private System.Windows.Forms.TreeView treeView1;

        /// <summary>
        /// カーソルの変更を行うか判定するフラグ
        /// </summary>
        private bool _IsChangeCursor;

        /// <summary>
        /// 元のカーソルの形を格納
        /// </summary>
        private Cursor _DefaultCursol;

        /// <summary>
        /// 元のカーソルを格納したか判定するフラグ
        /// </summary>
        private bool _IsGetDefaultCursol;

        /// <summary>
        /// ノードの上にカーソルがきた時のカーソルの形
        /// </summary>
        private Cursor _OnNodeCursol;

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
            this.treeView1 = new System.Windows.Forms.TreeView();
            // 
            // treeView1
            // 
            this.treeView1.LineColor = System.Drawing.Color.Empty;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(121, 97);
            this.treeView1.TabIndex = 0;
        }

        /// <summary>
        /// クラス内で使用するコンポーネントを格納する変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ツリーコントロール(TreeView)をマウスが移動している時にカーソルの形を変えるコントロール。
        /// </summary>
        public BizTreeView()
        {
            // Flags are reset before the handlers are attached, so the first Enter or MouseMove
            // sees _IsGetDefaultCursol false and records the cursor.
            this.InitializeVariable();
            this.InitializeComponent();
            this.EnableEvent();
        }

        /// <summary>
        /// ノード上にカーソルがある時、カーソルの形をOnNodesCursolで設定した形にするかどうかを取得または設定します。
        /// </summary>
        [Category("BizControls"), Description("ノード上にカーソルがある時、カーソルの形をOnNodesCursolで設定した形にするかどうかを取得または設定します。"), DefaultValue(false)]
        public bool ChangeCursor
        {
            get
            {
                return _IsChangeCursor;
            }
            set
            {
                _IsChangeCursor = value;
            }
        }

        /// <summary>
        /// ChangeCursor有効時、ノード上にカーソルが来た時のカーソルの形を設定します。
        /// </summary>
        [Category("BizControls"), Description("ChangeCursor有効時、ノード上にカーソルが来た時のカーソルの形を取得または設定します。")]
        public Cursor OnNodesCursol
        {
            get
            {
                return _OnNodeCursol;
            }
            set
            {
                _OnNodeCursol = value;
            }
        }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        private void InitializeVariable()
        {
            // カーソルを変更するか判定フラグ
            this._IsChangeCursor = false;

            // 初期カーソルを格納したか判定フラグ
            this._IsGetDefaultCursol = false;
        }

        /// <summary>
        /// イベント紐づけメソッド
        /// </summary>
        private void EnableEvent()
        {
            //--初期カーソル入力イベント--
            //フォーカスが入った時に発生
            this.Enter += new EventHandler(this.BizTreeView_Enter);

            //--マウス移動時イベント--
            this.MouseMove += new MouseEventHandler(this.BizTreeView_MouseMove);

        }

        /// <summary>
        /// 初期カーソル入力イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BizTreeView_Enter(object sender, EventArgs e)
        {
            // フォーカスが入った時初回カーソル入力済でなければ
            // 表示してるウィンドウ側の既定カーソルを格納する
            if (_IsGetDefaultCursol == false)
            {
                // Captured once, on the first focus entry or mouse move, before this control
                // changes Cursor; later changes to Cursor are not picked up as the default.
                _IsGetDefaultCursol = true;
                _DefaultCursol = this.Cursor;
            }
        }

        /// <summary>
        /// マウス移動時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BizTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Checked on every move, so turning ChangeCursor on or off at run time takes
                // effect on the next mouse movement.
                if (this._IsChangeCursor == true)
                {
                    //カーソルを変える前に、初回なら既定カーソルを格納する
                    this.BizTreeView_Enter(sender, e);

                    // Finds the node in the row under the pointer, or null when the pointer is
                    // below the last node.
                    TreeNode MyNode = GetNodeAt(e.X, e.Y);
                    //ノードが取得されていない場合は初期カーソルの形にして処理終了
                    if (MyNode == null)
                    {
                        // Falls back to the cursor saved on the first Enter or move.
                        this.Cursor = _DefaultCursol;
                        return;
                    }

                    //マウスポイントがノード上にあるか判定
                    Point Mypoint = new Point(e.X, e.Y);
                    // TreeNode.Bounds covers only the node's label. A point in the same row, for
                    // example in the indentation or to the right of the text, therefore gets the
                    // default cursor.
                    if (!MyNode.Bounds.Contains(Mypoint))
                    {
                        //ノード上にない場合は初期カーソルの形にして処理終了
                        this.Cursor = _DefaultCursol;
                        return;
                    }

                    // Reached only when the pointer is inside a node's label. For example, with
                    // OnNodesCursol set to Cursors.Hand, hovering a label shows the hand, and
                    // moving into empty space switches back to the saved default.
                    this.Cursor = _OnNodeCursol;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
